using UnityEngine;

/// <summary>
/// Singleton that outlives scene loads: the first instance is kept with DontDestroyOnLoad, and the
/// GameObject of any later copy (a scene loaded again) is switched off and destroyed.
/// </summary>
public class PersistentSingleton<T> : Singleton<T> where T : MonoBehaviour
{
    protected override void Awake()
    {
        if (s_Instance != null && s_Instance != this)
        {
            // Switched off first so the copy gets no Start or Update before it is gone.
            gameObject.SetActive(false);
            Destroy(gameObject);
            return;
        }

        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
