/*
 * Supplies an arbitrary sequence of attribute objects for a collection.
 */
using System.Collections.Generic;

namespace FullInspector {
    public interface fiICollectionAttributeProvider {
        IEnumerable<object> GetAttributes();
    }
}
