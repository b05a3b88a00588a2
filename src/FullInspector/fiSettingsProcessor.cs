/*
 * Single-method hook for processing settings; implementers do their work in Process.
 */
namespace FullInspector {
    public interface fiSettingsProcessor {
        void Process();
    }
}
