using UnityEngine;

/// <summary>
/// The one live T: the one in the scene, or a new one on its own GameObject on first use. Once
/// applicationIsQuitting is set, Instance makes nothing new.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T instance;
    protected static bool applicationIsQuitting = false;

    public static T Instance {
        get {
            if (instance == null) {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null && !applicationIsQuitting) {
                    GameObject singleton = new GameObject("(singleton) " + typeof(T));
                    instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return instance;
        }
    }
}
