using WelraVex;

/// <summary>
/// Enums of the match code.
/// </summary>
public class EnumsManager
{
    /// <summary>The side a character plays on; used as an index (0 and 1).</summary>
    public enum FieldPlay { Left = 0, Right = 1 }

    public enum State { Landing, Jumping }

    public enum MoveDirection { Stop, Left, Right }
}

/// <summary>
/// Game modes; the DisplayText is the name of the mode's leaderboard statistic.
/// </summary>
public enum GameMode
{
    [DisplayText("ScoreOneMatch")] OneMatch = 0,
    [DisplayText("ScoreTournament")] Tournament = 1,
    [DisplayText("ScoreFriendly")] Friendly = 2,
}

public enum GameState { None, Start, Finish }

/// <summary>Names match the scenes registered in SceneList.</summary>
public enum SceneEnum { Home, Game }

/// <summary>Panels the Home scene opens on an InMainMenu event.</summary>
public enum PanelID { Shop, Tournament, IAP }

/// <summary>
/// Every sound; values 7 to 10 are the in-game music tracks GameController draws from.
/// </summary>
public enum SoundType
{
    BG = 0,
    MenuTap = 1,
    BallHit1 = 2,
    BallHit2 = 3,
    BallHit3 = 4,
    BallHitGround = 5,
    GoalLanded = 6,
    BG_Game1 = 7,
    BG_Game2 = 8,
    BG_Game3 = 9,
    BG_Game4 = 10,
    StartWistle,
    GameIsFinshedWistle,
    FX_WhistleStartGame,
    FX_LightingStartGame,
    FX_Jump,
    FX_SkillShoot,
    FX_SkillSmallGoal,
    FX_SkillLargeGoal,
    FX_SkillFreezeBall,
    FX_SkillFreezeOpps,
    FX_LargePlayer,
    ScreenShot,
}

/// <summary>
/// The skills, in the order of SkillManager's data: skill data i is (TypeSkill)i.
/// </summary>
public enum TypeSkill
{
    SkillShoot = 0,
    SkillGoalSmall = 1,
    SkillGoalLarge = 2,
    SkillFreezeBall = 3,
    SkillFreezeOpps = 4,
    SkillExtraTime = 5,
    SkillGiantPlayer = 6,
    SkillMiniatureOpps = 7,
}

/// <summary>Character Animator state names (played by name).</summary>
public enum TypeAnimCharacter { Idle, RunUp, RunDown, Jump, Kick, FootKick, HeadKick, PackoutKick, FreezeSkill }

/// <summary>Pooled objects; values index PoolManager's table, so they stay below 99.</summary>
public enum PoolObjectType { None = 0, HitEffect, EffectBallHitOther, EffectSkillIceEnd, FreezeOppsEnd, FireWorkEffect }

/// <summary>Shop categories; Character is the head.</summary>
public enum ElementType { NONE = 0, Character, Shoe, Hat, Glass, Ball, Stadium, Skill }

/// <summary>The four stages of the tournament bracket.</summary>
public enum CurrentRound { QuarterFinal = 0, SemiFinal = 1, Final = 2, Champion = 3 }

public enum ResultMatch { Win, Lose, Draw }

public enum AnalyticsType { ClickButton, ShowPanel, UseSkill, ChooseSkill, AIRandomSelect, CoinCollectMatch, ModePlayDifferent, Tournament, Other }

public enum AnalyticsScreen { Screen_Home, Screen_SelectMode, Screen_Game, Screen_Tournament }

public enum TypeShowVideoAds { DoubleCoin, GetMoreKey, FreeCoin }

public enum ScreenType { Horizontal, Vertical }
