namespace FullInspector {
    /// <summary>
    /// Comments that appear in the inspector (can be used through the InspectorComment attribute)
    /// </summary>
    public enum CommentType {
        /// <summary>
        /// No comment is displayed
        /// </summary>
        None,

        /// <summary>
        /// Display a helpful information comment box
        /// </summary>
        Info,

        /// <summary>
        /// Display a warning comment box
        /// </summary>
        Warning,

        /// <summary>
        /// Display an error comment box
        /// </summary>
        Error
    }
}
