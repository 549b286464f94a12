using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using FSMTemplate;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One match against the CPU, from the Home menu to the result.</summary>
public class MatchTests : IDisposable
{
    readonly float m_GameTime = GameConfig.GAME_TIME;

    public MatchTests()
    {
        Engine.Reset();
        SceneList.Register();
        UnityEngine.Random.InitState(4);
    }

    public void Dispose()
    {
        GameConfig.GAME_TIME = m_GameTime;
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", null);
    }

    /// <summary>Home (the persistent managers and the login), then the Game scene with the menu's choices, in play.</summary>
    static GamePlayUI StartMatch(int playerField, int levelBot)
    {
        SceneManager.LoadScene("Home");
        Engine.Run(0.5f);
        ObscuredPrefs.SetInt("GameMode", (int)GameMode.OneMatch);
        ObscuredPrefs.SetInt("PlayerField", playerField);
        ObscuredPrefs.SetInt("LevelBot", levelBot);
        SceneManager.LoadScene("Game");
        Engine.Run(3.5f);
        return GamePlayUI.s_Instance;
    }

    /// <summary>Puts the ball at rest (or moving) at a place of the field.</summary>
    static void Ball(float x, float y, float vx = 0f)
    {
        BallController.s_Instance.rb.position = new Vector2(x, y);
        BallController.s_Instance.rb.velocity = new Vector2(vx, 0f);
    }

    static string Text(string name) => Engine.Find(name).GetComponent<Text>().text;

    static int Coins => LoadSceneManager.s_Instance.LoadTotalCoin();

    [Fact]
    public void MatchFromTheMenu_GoalScores_ClockEndShowsResultPaysAndSubmits()
    {
        Environment.SetEnvironmentVariable("GAME_WWW_HOSTS", "google.com=" + s_Site);
        SceneManager.LoadScene("Home");
        Engine.Run(1f);
        int coins = Coins;
        foreach (string button in new[] { "btnPlayOneMatch", "btnChooseChar1", "btnOK", "btnLevel0", "btnContinue" })
        {
            Assert.True(Engine.Click(button), button);
            Engine.Frame();
        }
        Engine.Run(4f);
        GamePlayUI ui = GamePlayUI.s_Instance;
        Assert.Equal(GameState.Start, GameController.s_Instance.gameState);

        // A ball in the left goal scores for the right side.
        Ball(-9.5f, -2.5f, -6f);
        Engine.Run(0.5f);
        Assert.Equal("1", ui.textScore[1].text);

        for (int i = 0; i < 300 && !GameController.s_Instance.isGameFinish; i++) Engine.Run(1f);
        Engine.Run(2f);
        Assert.NotNull(Engine.Find("panelResult"));
        int left = int.Parse(ui.textScore[0].text), right = int.Parse(ui.textScore[1].text);
        Assert.NotEqual(left, right);
        Assert.Equal(new[] { ui.textScore[0].text, ui.textScore[1].text }, new[] { Text("resultScoreLeft"), Text("resultScoreRight") });
        bool won = left > right;
        int levelBot = ObscuredPrefs.GetInt("LevelBot");
        int reward = won ? (levelBot + 1) * (left - right) * 20 : 10;
        Assert.Equal(reward, Coins - coins);
        Assert.Equal("+" + reward, ui.rewardText.text);
        Assert.Equal(won ? levelBot / 3 + 1 : -1, PlayFabServer.current.statistics["ScoreOneMatch"]);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Theory]
    [InlineData(0, 3, 1, 120, "Win")]
    [InlineData(1, 1, 3, 120, "Win")]
    [InlineData(1, 3, 1, 10, "Lose")]
    public void RewardFollowsTheSideAndTheMargin(int playerField, int left, int right, int reward, string result)
    {
        GameConfig.GAME_TIME = 0.5f;
        GamePlayUI ui = StartMatch(playerField, 2);
        int coins = Coins;
        ui.SetScoreText(0, left);
        ui.SetScoreText(1, right);
        Engine.Run(2f);

        Assert.True(GameController.s_Instance.isGameFinish);
        Assert.Equal(reward, Coins - coins);
        Assert.Equal(result, ui.imageResult.sprite.name);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void DrawAtTheEndPlaysOnUntilTheGoldenGoal()
    {
        GameConfig.GAME_TIME = 0.5f;
        GamePlayUI ui = StartMatch(0, 0);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "0", "0" }, new[] { ui.textScore[0].text, ui.textScore[1].text });
        Assert.False(GameController.s_Instance.isGameFinish);
        Assert.Null(Engine.Find("panelResult"));
        Assert.Equal(1f, ui.textGoldenGoal.transform.localScale.x, 2);

        // The golden goal: the left player scores in the right goal and wins once play would restart.
        Ball(9.5f, -2.5f, 6f);
        Engine.Run(1f);
        Assert.Equal("1", ui.textScore[0].text);
        Assert.False(GameController.s_Instance.isGameFinish);
        Engine.Run(4f);
        Assert.True(GameController.s_Instance.isGameFinish);
        Assert.NotNull(Engine.Find("panelResult"));
        Assert.Equal("Win", ui.imageResult.sprite.name);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void CpuTakesTheOtherSideAndItsStateFollowsTheBall()
    {
        StartMatch(1, 2);
        FsmCpu cpu = Object.FindObjectOfType<FsmCpu>();
        Assert.Equal(EnumsManager.FieldPlay.Left, cpu.property.field);
        Assert.Equal(EnumsManager.FieldPlay.Right, Object.FindObjectOfType<PlayerControl>().property.field);
        Assert.Equal(cpu.data.property[2].moveSpeed, cpu.property.moveSpeed);

        // In its own half and clear of the player it chases: it runs up to the ball's goal side.
        cpu.transform.position = new Vector3(-8f, -2.8f, 0f);
        Ball(-2f, -3.15f);
        Engine.Run(1f);
        Assert.Equal(StateProcess.Running, cpu.stateDic[StateID.ChaseBall].process);
        Assert.InRange(cpu.transform.position.x, -3.5f, -2f);

        // The ball in the player's half, near the player: free play.
        Ball(6f, -3.15f);
        Engine.Run(0.1f);
        Assert.Equal(StateProcess.Running, cpu.stateDic[StateID.FreePlay].process);

        // As far from the middle as the player but in the CPU's half, far from the player: no defense.
        float playerX = Object.FindObjectOfType<PlayerControl>().transform.position.x;
        Ball(-playerX, 1f);
        Engine.Run(0.1f);
        Assert.NotEqual(StateProcess.Running, cpu.stateDic[StateID.Defense].process);

        // The ball as far from the middle as the player: back to its goal.
        Ball(3.3f, 1f);
        Engine.Run(0.1f);
        Assert.Equal(StateProcess.Running, cpu.stateDic[StateID.Defense].process);
        Engine.Run(1.5f);
        Assert.True(cpu.transform.position.x < -8f);

        // From bot level 2, a loose ball in the player's half far from the player: take the field.
        Ball(8.5f, 1f);
        Engine.Run(0.1f);
        Assert.Equal(StateProcess.Running, cpu.stateDic[StateID.TakeField].process);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>A forced move runs for its seconds, not for as many physics steps, at 60 frames a second.</summary>
    [Fact]
    public void ForcedMoveLastsItsTime()
    {
        StartMatch(0, 0);
        Movement movement = Object.FindObjectOfType<PlayerControl>().movement;
        movement.DoCoroutineMove(2, 0.5f);
        int frames = 0;
        for (int i = 0; i < 60; i++)
        {
            movement.myRigidbody.velocity = Vector2.zero;
            Engine.Frame();
            if (movement.myRigidbody.velocity.x > 0) frames++;
        }
        Assert.InRange(frames, 28, 31);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>A type holds at most fifty copies, however many are set or asked for.</summary>
    [Fact]
    public void PoolHoldsAtMostFiftyOfAType()
    {
        GameObject host = new GameObject("Pool");
        host.SetActive(false);
        PoolManager pool = host.AddComponent<PoolManager>();
        GameObject prefab = new GameObject("Hit").MarkAsPrefab();
        pool.poolsList = new[] { new PoolsList { targetObject = new[] { new PoolTargetObject { type = PoolObjectType.HitEffect, prefab = prefab, total = 60 } } } };
        host.SetActive(true);
        Assert.Equal(50, pool.GetListObjectByType(PoolObjectType.HitEffect).amount);

        for (int i = 0; i < 50; i++) Assert.NotNull(pool.GetFreeObject(PoolObjectType.HitEffect, Vector3.zero));
        Assert.Null(pool.GetFreeObject(PoolObjectType.HitEffect, Vector3.zero));
        Assert.Equal(50, host.transform.childCount);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void ChosenLevelSavesABotLevelOfItsGroup()
    {
        ObscuredPrefs.SetBool("FirstChooseCharacter", true);
        SceneManager.LoadScene("Home");
        Engine.Run(0.5f);
        Engine.Click("btnPlayOneMatch");
        for (int i = 2; i >= 0; i--)
        {
            Assert.True(Engine.Click("btnLevel" + i));
            Assert.Equal(i, ObscuredPrefs.GetInt("LevelBot") / 3);
        }
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void AtMostThreeSkillsAreChosen()
    {
        ObscuredPrefs.SetBool("FirstChooseCharacter", true);
        SceneManager.LoadScene("Home");
        Engine.Run(0.5f);
        foreach (SkillData skill in DataCommon.s_Instance.GetSkinByType<SkillManager>().ListData) skill.IsUnlocked = true;
        Engine.Click("btnPlayOneMatch");
        Engine.Frame();

        // Skill 0 is the first pick; a fourth is refused until one is tapped off.
        foreach (int id in new[] { 1, 2, 3 }) Engine.Click("ItemSkill" + id);
        Assert.Equal(new List<int> { 0, 1, 2 }, Chosen());
        Engine.Click("ItemSkill0");
        Engine.Click("ItemSkill3");
        Assert.Equal(new List<int> { 1, 2, 3 }, Chosen());
        Assert.False(Engine.Find("ItemSkill0").GetComponent<ItemSkillBase>().imageChoose.gameObject.activeSelf);
        Assert.Empty(Debug.loggedExceptions);
    }

    static List<int> Chosen() => JsonUtility.FromJson<ListSkillChoosed>(ObscuredPrefs.GetString("SkillChoosed")).listSkillChoosed;

    /// <summary>The connection check's site, answered on this machine with 200 OK.</summary>
    static readonly string s_Site = "127.0.0.1:" + new LocalSite().port;
}
