/*
 * Storage contract that restores its data into the referenced Unity object target.
 */
namespace FullInspector.Internal {

    public interface fiIGraphMetadataStorage {
        void RestoreData(fiUnityObjectReference target);
    }
}
