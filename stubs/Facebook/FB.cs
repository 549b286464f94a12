// Stand-in for the Facebook SDK (Facebook.Unity.FB): sign-in succeeds at once as the local profile; posts are printed and kept, shares printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public class PostedPhoto
        {
            public byte[] image;
            public string message;
        }

        /// <summary>Every photo posted to "me/photos".</summary>
        public static readonly List<PostedPhoto> postedPhotos = new List<PostedPhoto>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        /// <summary>The profile: settings GAME_SIGNIN_NAME and GAME_SIGNIN_ID (defaults "Player", "local-player").</summary>
        static string UserName => Setting("GAME_SIGNIN_NAME", "Player");
        static string UserId => Setting("GAME_SIGNIN_ID", "local-player");

        /// <summary>
        /// Calls onInitComplete at once and never uses onHideUnity or authResponse, whereas the
        /// real SDK finishes initializing asynchronously.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Does nothing here, whereas the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => LogIn(permissions, callback);

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) => LogIn(permissions, callback);

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        /// <summary>Answers "me" (name and id of the profile) and a POST to "me/photos" (the form's file and "message" field, kept in postedPhotos).</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
        {
            string path = query.Split('?')[0].Trim('/');
            Result result = new Result("Unsupported graph request: " + method + " " + query);
            if (!IsLoggedIn) result = new Result("Not logged in");
            else if (path == "me" && method == HttpMethod.GET) result = new Result(new Dictionary<string, object> { { "name", UserName }, { "id", UserId } });
            else if (path == "me/photos" && method == HttpMethod.POST)
            {
                PostedPhoto photo = new PostedPhoto { image = formData?.file };
                formData?.fields.TryGetValue("message", out photo.message);
                postedPhotos.Add(photo);
                Debug.Log("Facebook: photo posted (" + (photo.image?.Length ?? 0) + " bytes): " + photo.message);
                result = new Result(new Dictionary<string, object> { { "id", UserId + "_" + postedPhotos.Count } });
            }
            callback?.Invoke(result);
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("Facebook: link shared: " + contentURL + " | " + contentTitle + " | " + contentDescription);
            callback?.Invoke(new Result(new Dictionary<string, object> { { "id", UserId + "_link" } }));
        }

        /// <summary>
        /// Sign-in succeeds at once with no dialog and adds every asked permission to those already
        /// held, whereas the real SDK asks the user, who may decline or cancel.
        /// </summary>
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> granted = new List<string>(AccessToken.CurrentAccessToken?.Permissions ?? new string[0]);
            foreach (string p in permissions ?? new string[0]) if (!granted.Contains(p)) granted.Add(p);
            AccessToken token = new AccessToken { TokenString = "token-" + UserId, UserId = UserId, Permissions = granted };
            AccessToken.CurrentAccessToken = token;
            callback?.Invoke(new Result(new Dictionary<string, object>
            {
                { "access_token", token.TokenString }, { "user_id", token.UserId }, { "granted_permissions", string.Join(",", granted) }
            }) { AccessToken = token });
        }

        static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
