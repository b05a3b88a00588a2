using FullInspector.Internal;
using UnityEngine;

namespace FullInspector {
    /// <summary>
    /// This is a child in a graph-based model. Eg, if the model is FooParent -> BarChild, Bar is the child.
    /// </summary>
    public struct fiGraphMetadataChild {
        /// <summary>
        /// The child metadata.
        /// </summary>
        public fiGraphMetadata Metadata;
    }
}
