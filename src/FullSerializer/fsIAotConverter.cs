/*
 * Pairs the model type an ahead-of-time converter handles with its version information.
 */
using System;

namespace FullSerializer {
	public interface fsIAotConverter {
		Type ModelType { get; }
		fsAotVersionInfo VersionInfo { get; }
	}
}
