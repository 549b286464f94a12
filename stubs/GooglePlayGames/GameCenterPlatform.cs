// Stand-in for UnityEngine.SocialPlatforms.GameCenter: Game Center as the local social platform.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}
