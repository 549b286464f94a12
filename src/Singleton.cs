using UnityEngine;

/// <summary>
/// Scene singleton: the component of type T in the loaded scene. Awake registers the instance; before
/// that, or after it was destroyed, Instance looks it up in the scene (null if there is none).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
            }
            return s_Instance;
        }
    }

    protected virtual void Awake()
    {
        s_Instance = this as T;
    }
}
