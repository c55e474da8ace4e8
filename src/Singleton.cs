using UnityEngine;

/// <summary>
/// A script the scene holds once, reached through Instance.
/// </summary>
public class Singleton<T> : MonoBehavclops where T : MonoBehavclops
{
    private static T _instance;

    public static T Instance
    {
        get { return _instance; }
    }

    public virtual void Awake()
    {
        // The last to wake becomes the instance, so a reloaded level replaces the old one.
        _instance = this as T;
    }
}
