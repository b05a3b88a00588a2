using UnityEngine;

using Object = UnityEngine.Object;

namespace FullInspector {
    /// <summary>
    /// A reference to a control so that users can define custom editors.
    /// </summary>
    public interface tkCustomEditor {
        /// <summary>
        /// Returns the editor used to draw the control.
        /// </summary>
        tkControlEditor GetEditor();
    }

    public interface tkContextLabelRequest {
        GUIContent Label { get; set; }
    }
}
