/*
 * Signs the local user in to Game Center on Start and reports the result to PlayFabController. A
 * successful sign-in sets the SNS login flag and stores the Game Center id. GetNamePlayer
 * authenticates again and passes the user name on as the display name.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

namespace Plugin
{
    public class GameCenter : MonoBehaviour {

        // Use this for initialization
        void Start () {

            // Lets Game Center show its own banner whenever an achievement completes.
            GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
            AuthenticateLogin();
        }

        public void AuthenticateLogin()
        {

            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                ProcessAuthentication(success);
            });
        }

        public void GetNamePlayer()
        {
            // Authenticates again before reading the name; GetName receives the success flag.
            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                GetName(success);
            });
        }

        void ProcessAuthentication(bool success)
        {
            if (success)
            {
                Singleton<PlayFabController>.s_Instance.isLoginSNS = true;
                Singleton<PlayFabController>.s_Instance.gameCenterId = UnityEngine.Social.localUser.id;
                Debug.Log("Authenticated, checking achievements");
            }
            else
                Debug.Log("Failed to authenticate with Game Center.");
        }

        void GetName(bool success)
        {
            if (success)
            Singleton<PlayFabController>.s_Instance.SetPlayerDisplayInfo(UnityEngine.Social.localUser.userName, null, null);
            else
                Debug.Log("Cant get name player");
        }
    }
}
