/*
 * Loads a Unity object of type T from a bundle, found by a path string.
 */
using UnityEngine;

namespace I2.Loc
{
	#region Interfaces

	public interface IResourceManager_Bundles
	{
		T LoadFromBundle<T>(string path) where T : UnityEngine.Object;
	}

	#endregion

}
