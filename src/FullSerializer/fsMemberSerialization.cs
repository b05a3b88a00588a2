namespace FullSerializer {
    /// <summary>
    /// Describes how members are to be serialized for an object.
    /// </summary>
    public enum fsMemberSerialization {
        /// <summary>
        /// OptIn serializes only annotated members. OptOut serializes all except excluded members.
        /// </summary>
        OptIn = 0,

        OptOut = 1,

        Default = 2
    }
}
