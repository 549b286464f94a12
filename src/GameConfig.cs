using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Tuning values of the game and the saved selection of each shop category.
/// </summary>
public static class GameConfig
{
    /// <summary>Length of a match in seconds.</summary>
    public static float GAME_TIME = 90f;

    /// <summary>Coins on a win per goal of margin, times (bot level + 1).</summary>
    public const float OFFSET_COIN = 20f;

    /// <summary>Flat coins for a draw or a loss.</summary>
    public const float REWARD_COIN = 10f;

    /// <summary>Coins for watching a rewarded video to the end.</summary>
    public const int REWARD_WATCH_VIDEOADS = 100;

    /// <summary>Music on; SoundManager.SetMusicVolume keeps it.</summary>
    public static bool music = true;

    /// <summary>Caption of the platform sign-in button: Android first, then iOS.</summary>
    public static readonly string[] TEXT_SNS = { "Google Play", "Game Center" };

    const string KEY_ELEMENT_SELECTED = "ElementSelected";

    /// <summary>
    /// Forces put on the ball (ForceMode2D.Force, so a fixed step of 0.02 s turns 100 into a speed
    /// change of 2 for a ball of mass 1). Kicks lift the ball; the shoe and body give the sideways part.
    /// </summary>
    public static class ForceBallValue
    {
        /// <summary>Off the top of the left goal, back into the field.</summary>
        public static readonly Vector2 FORCE_GOAL_LEFT = new Vector2(300f, 150f);
        public static readonly Vector2 FORCE_GOAL_RIGHT = new Vector2(-300f, 150f);
        public static readonly Vector2 FORCE_FOOTKICK = new Vector2(0f, 350f);
        public static readonly Vector2 FORCE_HEADKICK = new Vector2(0f, 400f);
        public static readonly Vector2 FORCE_KICK = new Vector2(0f, 450f);
        /// <summary>Times the aim vector of a skill shot (uncapped speed).</summary>
        public const float FORCE_SKILL_SHOOT = 125f;
    }

    /// <summary>The saved index chosen in a category (0 when none was saved).</summary>
    public static int GetDataElementSelected(ElementType type)
    {
        return ObscuredPrefs.GetInt(KEY_ELEMENT_SELECTED + type, 0);
    }

    public static void SetDataElementSelected(ElementType type, int index)
    {
        ObscuredPrefs.SetInt(KEY_ELEMENT_SELECTED + type, index);
    }
}
