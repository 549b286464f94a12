/*
 * Activates Google Play Games as the Social platform and signs the user in, setting the SNS login
 * flag on PlayFabController on success. GetNamePlayer authenticates again and sends the user name
 * to PlayFabController as the display name.
 */
using GooglePlayGames;
using UnityEngine;

namespace Plugin
{
    public class GooglePlayServices : MonoBehaviour
    {
        public void AuthenticateLogin()
        {
            // Activate makes Play Games the platform behind UnityEngine.Social, so the
            // Authenticate call below goes to it.
            PlayGamesPlatform.Activate();

            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Singleton<PlayFabController>.s_Instance.isLoginSNS = true;
                    Debug.Log("Login success");
                }
                else
                {
                    Debug.Log("Login Fail");
                }
            });
        }

        public void GetNamePlayer()
        {
            // No Activate call here; this uses whichever platform Social currently points to.
            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    GetName(success);
                }
                else
                {
                    Debug.Log("Login Fail");
                }
            });
        }

        void GetName(bool success)
        {
            // GetNamePlayer calls this only after a success, so from there the name branch always
            // runs.
            if (success)
                Singleton<PlayFabController>.s_Instance.SetPlayerDisplayInfo(UnityEngine.Social.localUser.userName, null, null);
            else
                Debug.Log("Cant get name player");
        }
    }
}
