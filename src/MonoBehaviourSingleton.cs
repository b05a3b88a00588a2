using UnityEngine;

/// <summary>
/// One component of type T: Instance returns the live one or makes a GameObject "_auto_T" for it,
/// kept across scene loads.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("_auto_" + typeof(T).Name);
                DontDestroyOnLoad(go);
                go.AddComponent<T>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }
        _instance = (T)this;
    }

    private void OnDestroy()
    {
        if (_instance == this)
            _instance = null;
    }
}
