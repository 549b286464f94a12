using UnityEngine;

namespace Plugin
{
    /// <summary>
    /// Starts the platform's sign-in at startup (Game Center on iOS, Google Play Games elsewhere),
    /// which sets PlayFabController.isLoginSNS so PlayFab login goes on; it also fetches the
    /// signed-in player's name on request.
    /// </summary>
    public class GameServiceController : MonoBehaviour
    {
        public static GameServiceController instance;

#if UNITY_IOS
        GameCenter m_Service;
#else
        GooglePlayServices m_Service;
#endif

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
#if UNITY_IOS
            // GameCenter signs in from its own Start.
            m_Service = gameObject.AddComponent<GameCenter>();
#else
            m_Service = gameObject.AddComponent<GooglePlayServices>();
            m_Service.AuthenticateLogin();
#endif
        }

        /// <summary>Sets the PlayFab display name to the platform's player name.</summary>
        public void GetNamePlayer()
        {
            m_Service.GetNamePlayer();
        }

        void OnDestroy()
        {
            if (instance == this)
                instance = null;
        }
    }
}
