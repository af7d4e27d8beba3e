using UnityEngine;

/// <summary>
/// A component with one live instance: the one in the scene, or else a new object holding it that is
/// kept across scene loads.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T instance
    {
        get
        {
            if (!mInstance)
            {
                mInstance = (T)FindObjectOfType(typeof(T));
            }
            if (!mInstance)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<T>();
            }
            return mInstance;
        }
    }
}
