namespace FullInspector {
    /// <summary>
    /// Provides callbacks for objects before and after serialization / deserialization,
    /// similar to Unity's ISerializationCallbackReceiver.
    /// </summary>
    public interface ISerializationCallbacks {
        /// <summary>
        /// Called before the object is serialized.
        /// </summary>
        void OnBeforeSerialize();

        /// <summary>
        /// Called after the object has been serialized.
        /// </summary>
        void OnAfterSerialize();

        /// <summary>
        /// Called before the object is deserialized.
        /// </summary>
        void OnBeforeDeserialize();

        /// <summary>
        /// Called after the object has been deserialized.
        /// </summary>
        void OnAfterDeserialize();
    }
}
