namespace FullInspector.Internal {
    /// <summary>
    /// The public API for value proxies.
    /// </summary>
    public interface fiIValueProxyAPI {
        /// <summary>
        /// The underlying object value.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Saves the state of this value proxy. This will persist the serialized data.
        /// </summary>
        void SaveState();

        /// <summary>
        /// Restores the state of this value proxy. This will load the serialized data if it
        /// has not already been loaded.
        /// </summary>
        void LoadState();
    }
}
