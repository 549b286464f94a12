/*
 * Starts a real match from Home, with the player's side and chosen skills written to
 * ObscuredPrefs. It then clicks skill buttons or posts events and steps simulated time to check
 * scale changes, durations, cooldowns and the CPU's use of skills. StartMatch waits up to 600
 * frames for the Start state, then runs 0.2 s past kick-off. Size compares only the absolute y
 * scale, because the sign of x carries facing.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Skills in a match, for the player and the CPU.</summary>
public class SkillTests
{
    /// <summary>
    /// Home first (the persistent managers), then a match with the player on the given side and these
    /// skills chosen, run to just after the kick-off.
    /// </summary>
    static GameController StartMatch(EnumsManager.FieldPlay side, params int[] skills)
    {
        Engine.Reset();
        SceneList.Register();
        SceneManager.LoadScene("Home");
        Engine.Run(0.5f);
        // Written between the two scene loads, so the Game scene starts with this side and skill
        // list.
        ObscuredPrefs.SetInt("PlayerField", (int)side);
        ObscuredPrefs.SetString("SkillChoosed", JsonUtility.ToJson(new ListSkillChoosed { listSkillChoosed = new List<int>(skills) }));
        SceneManager.LoadScene("Game");
        for (int i = 0; i < 600 && (GameController.s_Instance == null || GameController.s_Instance.gameState != GameState.Start); i++)
            Engine.Frame();
        Assert.Equal(GameState.Start, GameController.s_Instance.gameState);
        Engine.Run(0.2f);
        return GameController.s_Instance;
    }

    /// <summary>
    /// The y scale is used because x can be negative when a character faces left.
    /// </summary>
    static float Size(Component c) { return Mathf.Abs(c.transform.localScale.y); }

    [Fact]
    public void SkillButtonActsEndsAndCoolsDown()
    {
        // Only one skill is chosen, so only ButtonUseSkill1 exists.
        StartMatch(EnumsManager.FieldPlay.Left, (int)TypeSkill.SkillGiantPlayer);
        PlayerControl player = Object.FindObjectOfType<PlayerControl>();
        Button button = Engine.Find("ButtonUseSkill1").GetComponent<Button>();
        Assert.Equal("Giant Player", button.GetComponent<ButtonUseSkill>().iconSkill.sprite.name);
        Assert.Null(Engine.Find("ButtonUseSkill2"));

        Assert.True(Engine.Click("ButtonUseSkill1"));
        // The scale is 2 at 1.1 s and still 2 at 9.6 s, then back to 1 by 11.2 s, so the giant
        // lasts about 10 s.
        Engine.Run(1.1f);
        Assert.Equal(2f, Size(player), 2);
        Assert.True(player.transform.localScale.x < 0); // keeps its facing
        Assert.True(player.objEffectGiantPlayer.activeSelf);
        Assert.False(button.interactable);
        Engine.Run(8.5f);
        Assert.Equal(2f, Size(player), 2);
        Engine.Run(1.6f);
        Assert.Equal(1f, Size(player), 2);
        Assert.False(player.isProgressSkillGrant);
        Assert.False(player.objEffectGiantPlayer.activeSelf);

        // Clicking during the cooldown changes nothing.
        Engine.Click("ButtonUseSkill1"); // locked: ignored
        Engine.Run(1.1f);
        Assert.Equal(1f, Size(player), 2);
        Engine.Run(17.5f);
        // The time since the click is 29.8 s here and the button is still locked. It is usable at
        // 30.1 s, so the cooldown is about 30 s.
        Assert.False(button.interactable);
        Engine.Run(0.3f);
        Assert.True(button.interactable);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>Small shrinks the user's own goal, large grows the rival's, both parts, whichever side.</summary>
    [Fact]
    public void GoalSkillsPickTheGoalByThePlayersSide()
    {
        foreach (EnumsManager.FieldPlay side in new[] { EnumsManager.FieldPlay.Left, EnumsManager.FieldPlay.Right })
        {
            GameController game = StartMatch(side);
            // The player's own goal follows the side played: the left goal for Left, the right
            // goal for Right.
            GoalPos own = side == EnumsManager.FieldPlay.Left ? game.goalLeft : game.goalRight;
            GoalPos rival = side == EnumsManager.FieldPlay.Left ? game.goalRight : game.goalLeft;
            Assert.True(Engine.Click("ButtonSkillGoalSmall"));
            Assert.True(Engine.Click("ButtonSkillGoalLarge"));
            Engine.Run(1.1f);
            // The own goal scales to 0.5 with its second part at 0.42. The rival goal scales to 2
            // with 2.18. All four are back to 1 by 11.2 s.
            Assert.Equal(0.5f, Size(own), 2);
            Assert.Equal(0.42f, Size(own.posGoal2), 2);
            Assert.Equal(2f, Size(rival), 2);
            Assert.Equal(2.18f, Size(rival.posGoal2), 2);
            Engine.Run(10.1f);
            foreach (GoalPos goal in new[] { own, rival })
            {
                Assert.Equal(1f, Size(goal), 2);
                Assert.Equal(1f, Size(goal.posGoal2), 2);
            }
        }
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void NewestScaleSkillDecidesWhenSizeReturns()
    {
        StartMatch(EnumsManager.FieldPlay.Left);
        PlayerControl player = Object.FindObjectOfType<PlayerControl>();
        // This button is clicked directly, even though no skill was chosen for the match.
        Engine.Click("ButtonSkillGiantPlayer");
        Engine.Run(3f);
        Assert.Equal(2f, Size(player), 2);

        CharacterSkillManager.s_Instance.UseSkill(TypeSkill.SkillMiniatureOpps, false); // the CPU's
        Engine.Run(8.2f); // the giant's 10 s are over
        // The giant started at 0 and the miniature at 3 s. At 11.2 s the player is 0.5, so the
        // newer skill's scale holds.
        Assert.Equal(0.5f, Size(player), 2);
        Assert.True(player.isProgressSkillMiniature);
        Assert.False(player.objEffectGiantPlayer.activeSelf);
        Engine.Run(3f);
        // The miniature ends between 8.2 and 11.2 s after it was used.
        Assert.Equal(1f, Size(player), 2);
        Assert.False(player.isProgressSkillMiniature);
        Assert.False(player.objEffectMiniature.activeSelf);
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void NoSkillWhileANewSetIsPending()
    {
        GameController game = StartMatch(EnumsManager.FieldPlay.Left, (int)TypeSkill.SkillFreezeOpps);
        FsmCpu cpu = Object.FindObjectOfType<FsmCpu>();
        Button button = Engine.Find("ButtonUseSkill1").GetComponent<Button>();

        EventDispatcher.Instance.PostEvent(EventID.WaitNewSet, null); // as the ball does after a goal
        // While the set is pending, the click neither freezes the CPU nor locks the button.
        Assert.True(game.isWaitNewSet);
        Engine.Click("ButtonUseSkill1");
        Engine.Frame();
        Assert.False(cpu.isProgressSkillFreeze);
        Assert.True(button.interactable);

        // After this second post, the same click freezes the CPU and locks the button. The freeze
        // ends within 5.1 s.
        EventDispatcher.Instance.PostEvent(EventID.WaitNewSet, null);
        Engine.Click("ButtonUseSkill1");
        Engine.Frame();
        Assert.True(cpu.isProgressSkillFreeze);
        Assert.False(button.interactable);
        Engine.Run(5.1f);
        Assert.False(cpu.isProgressSkillFreeze);
        Assert.Empty(Debug.loggedExceptions);
    }

    /// <summary>
    /// No CPU skill until its level's timer arms one; then its state machine fires one skill of that
    /// level's list and spends the charge.
    /// </summary>
    [Fact]
    public void CpuUsesASkillOnlyWhenArmed()
    {
        StartMatch(EnumsManager.FieldPlay.Left);
        FsmCpu cpu = Object.FindObjectOfType<FsmCpu>();
        // The properties of CPU level 0 set both the arming interval and the list of skills.
        CpuProperty level = cpu.data.property[0];
        float start = Time.time;
        // Polls for up to 30 s, and the skill effect must stay hidden until the CPU is armed.
        // Arming must fall within the last 4 s of timeDistanceSkillSpecial.
        while (!cpu.isActiveSkill && Time.time - start < 30f)
        {
            Engine.Frame();
            Assert.False(cpu.objEffectUseSkill.activeSelf);
        }
        Assert.InRange(Time.time - start, level.timeDistanceSkillSpecial - 4f, level.timeDistanceSkillSpecial);

        start = Time.time;
        Input.SetKey(KeyCode.RightArrow, true); // the player runs the ball up to the CPU's half
        while (cpu.isActiveSkill && Time.time - start < 15f) Engine.Frame();
        Assert.False(cpu.isActiveSkill);
        Assert.True(cpu.objEffectUseSkill.activeSelf);
        SkillManager skills = DataCommon.s_Instance.GetSkinByType<SkillManager>();
        // The sprite on the CPU's skill avatar must match a skill from the level's
        // listTypeSkillUse.
        Assert.Contains(level.listTypeSkillUse, s => skills.GetData((int)s).Skill == cpu.mySpriteSkillAvatar.sprite);
        Assert.Empty(Debug.loggedExceptions);
    }
}
