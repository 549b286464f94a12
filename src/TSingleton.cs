using UnityEngine;

/// <summary>
/// Scene singleton reached through Instance: set in Awake, or looked up in the loaded scene when
/// it is not set yet (or was destroyed).
/// </summary>
public class TSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }
            return m_Instance;
        }
    }

    public virtual void Awake()
    {
        m_Instance = this as T;
    }
}
