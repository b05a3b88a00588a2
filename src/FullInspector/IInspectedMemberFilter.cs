/*
 * Filter deciding, separately for properties and methods, whether an inspected member is of
 * interest.
 */
namespace FullInspector {
    public interface IInspectedMemberFilter {
        bool IsInterested(InspectedProperty property);
        bool IsInterested(InspectedMethod method);
    }
}
