using System;
using UnityEngine;
using FullInspector.Internal;

namespace FullInspector {
    /// <summary>
    /// Provides metadata for something.
    /// </summary>
    public interface fiIPersistentMetadataProvider {
        /// <summary>
        /// Restores the state of the given target.
        /// </summary>
        /// <param name="target">The object to restore the state of.</param>
        void RestoreData(fiUnityObjectReference target);

        /// <summary>
        /// Resets the target's state. This should cause the target to become uninitialized
        /// when it is next accessed.
        /// </summary>
        void Reset(fiUnityObjectReference target);

        /// <summary>
        /// The type of the metadata that was provided.
        /// </summary>
        Type MetadataType { get; }
    }
}
