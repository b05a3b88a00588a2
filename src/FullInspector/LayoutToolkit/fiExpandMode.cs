/*
 * Two layout sizing choices: expand to fill the space, or stay fixed.
 */
namespace FullInspector.LayoutToolkit {
    public enum fiExpandMode {
        Expand, Fixed
    }
}
