using UnityEngine;

/// <summary>
/// One live component of type T for the whole run. Reading instance finds the live one or makes a
/// GameObject "_autoGlobal_T" for it; the singleton's root object is kept across scene loads.
/// Subclasses hook their set-up and teardown through DoAwake and DoDestroy.
/// </summary>
public class GlobalSingletonBehaviour<T> : MonoBehaviour where T : GlobalSingletonBehaviour<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                // Awake registers the new component and runs DoAwake.
                var go = new GameObject("_autoGlobal_" + typeof(T).Name);
                go.AddComponent<T>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // A second copy (e.g. one placed in a reloaded scene) removes itself.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }
        _instance = (T)this;
        if (transform.parent == null)
            DontDestroyOnLoad(gameObject);
        DoAwake();
    }

    private void OnDestroy()
    {
        if (_instance != this)
            return;
        DoDestroy();
        _instance = null;
    }

    protected virtual void DoAwake()
    {
    }

    protected virtual void DoDestroy()
    {
    }
}
