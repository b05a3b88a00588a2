namespace FullInspector {
    /// <summary>
    /// Metadata items are persisted only when this returns true.
    /// </summary>
    public interface IGraphMetadataItemPersistent {
        /// <summary>
        /// Determines if the item should be serialized or not.
        /// </summary>
        bool ShouldSerialize();
    }
}
