using UnityEngine;

/// <summary>
/// A component placed in a scene by hand; it registers itself as the instance when it wakes.
/// </summary>
public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
