// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the platform sign-in, which succeeds at once as the local profile.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>The profile of settings GAME_SIGNIN_NAME and GAME_SIGNIN_ID (defaults "Player", "local-player").</summary>
    public class LocalUser : ILocalUser
    {
        public string userName => Setting("GAME_SIGNIN_NAME", "Player");
        public string id => Setting("GAME_SIGNIN_ID", "local-player");
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Signed in as " + userName + " (" + id + ")");
            callback?.Invoke(true);
        }

        static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }

    /// <summary>The default platform; every platform signs in the same local user.</summary>
    public class Local : ISocialPlatform
    {
        static readonly LocalUser s_User = new LocalUser();

        public ILocalUser localUser => s_User;
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;
    }
}
