using FullInspector.Internal;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector {
    /// <summary>
    /// An interface used to interact with a serialized object.
    /// </summary>
    public interface ISerializedObject {
        /// <summary>
        /// Restores the state for the serialized object. This will load the serialized state if it
        /// has not already been loaded.
        /// </summary>
        void RestoreState();

        /// <summary>
        /// Saves the state for the serialized object. This will persist the serialized data.
        /// </summary>
        void SaveState();
        /// <summary>
        /// Has the state been restored for this?
        /// </summary>
        /// <remarks>If a graph value has not been restored, it must be restored</remarks>
        bool IsRestored { get; set; }
        /// <summary>
        /// The serialized guid used to identify the state to serialize
        /// </summary>
        string SharedStateGuid { get; }
        /// <summary>
        /// A list of all of the serialized Unity references, such as references to scripts and
        /// scene-specific objects.
        /// </summary>
        List<UnityEngine.Object> SerializedObjectReferences { get; set; }
        /// <summary>
        /// A list of all of the serialized property keys.
        /// </summary>
        List<String> SerializedStateKeys { get; set; }
        /// <summary>
        /// A list of all of the serialized property values, corresponding to SerializedStateKeys
        /// </summary>
        List<String> SerializedStateValues { get; set; }
    }
}
