/*
 * Exposes a double-precision Order value for ranking inspector attributes.
 */
namespace FullInspector {
    public interface IInspectorAttributeOrder {
        double Order { get; }
    }
}
