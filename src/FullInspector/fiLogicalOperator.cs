/*
 * Two ways to combine conditions, AND or OR, numbered 0 and 1.
 */
namespace FullInspector {
    public enum fiLogicalOperator {
        AND, OR
    }
}
