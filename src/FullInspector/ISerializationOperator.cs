using FullInspector.Internal;
using UnityEngine;

namespace FullInspector {
    /// <summary>
    /// Tracks object references for serialization / deserialization.
    /// </summary>
    public interface ISerializationOperator {
        /// <summary>
        /// Returns the object with the given <b>storageId</b>.
        /// </summary>
        /// <returns>The stored object.</returns>
        /// <param name="storageId">The storage identifier.</param>
        UnityEngine.Object RetrieveObjectReference(int storageId);

        /// <summary>
        /// Stores the given object and returns its storage identifier.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        int StoreObjectReference(UnityEngine.Object obj);
    }
}
