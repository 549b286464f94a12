/*
 * Tests the tournament by driving the Home scene through the Engine helper's clicks and frames,
 * then checking the bracket JSON saved in ObscuredPrefs against what the UI shows. PlayMatch
 * starts from an open bracket and ends on the result panel, so its callers first open that bracket
 * and then click btnNextTournament. The round tests skip the UI: they post NextRound events with
 * the saved scores set. The key test goes through the countdown timer, the shop and the video ad.
 * Engine state is shared, so each test calls StartHome first.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using ObserverFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The tournament: the draw, a match of each round in the Game scene, the rounds played out, the
/// prize by stage, the keys and their shop.
/// </summary>
public class TournamentTests
{
    static TournamentController Controller { get { return TournamentController.Instance; } }

    static PlayerData Bracket()
    {
        // Each call parses a new copy of the saved bracket, so changes to the returned object are
        // not written back.
        return JsonUtility.FromJson<PlayerData>(ObscuredPrefs.GetString(TournamentController.KEY_DATA));
    }

    static int MyIndex(PlayerData data, int round)
    {
        // Returns -1 when the player is not in that round's group, for example after losing; the
        // round test checks this for the final group.
        return Array.FindIndex(data.groupPlayersData[round].playerData, p => p.isMyPlayer);
    }

    static void StartHome()
    {
        // Reset comes before the scenes are registered and Home is loaded by its enum name; half a
        // second of frames lets Home start before the tests click anything.
        Engine.Reset();
        SceneList.Register();
        SceneManager.LoadScene(SceneEnum.Home.ToString());
        Engine.Run(0.5f);
    }

    static int Coins()
    {
        return LoadSceneManager.s_Instance.LoadTotalCoin();
    }

    /// <summary>
    /// From the open bracket: Continue, the skill choice, then the match, whose clock is short and
    /// whose score labels are set once it is live; ends on the result panel.
    /// </summary>
    static void PlayMatch(int myScore, int cpuScore)
    {
        PlayerData data = Bracket();
        int round = Controller.CurrentRoundValue;
        // Pairs are adjacent slots (0-1, 2-3 and so on), so XOR with 1 gives the partner: slot 5
        // plays slot 4, and slot 2 plays slot 3.
        PlayerBaseData opponent = data.groupPlayersData[round].playerData[MyIndex(data, round) ^ 1];
        Assert.True(Engine.Click("buttonContinue"));
        Engine.Frame();
        Assert.True(Engine.Click("btnContinueTournament"));
        Engine.Run(1f);

        GameController game = GameController.s_Instance;
        Assert.Equal(GameMode.Tournament, game.gameModeCurrent);
        Assert.Equal(opponent.idAvatar, game.cpuData.idAvatarCPU);
        // Three bot levels per round, so round 1 expects a LevelBot of 3 to 5.
        Assert.Equal(round, ObscuredPrefs.GetInt("LevelBot") / 3);
        // The wait is capped at 600 frames, so a match that never starts fails the checks below
        // instead of hanging the test.
        for (int i = 0; i < 600 && !game.isGameStart; i++) Engine.Frame();
        GamePlayUI ui = GamePlayUI.s_Instance;
        // The result comes from these label texts when the short clock runs out; the test later
        // finds the score of 3 from these labels in the bracket.
        ui.textScore[(int)game.playerField].text = myScore.ToString();
        ui.textScore[(int)game.cpuField].text = cpuScore.ToString();
        Engine.Run(1.5f);
        Assert.NotNull(Engine.Find("btnNextTournament"));
    }

    [Fact]
    public void Tournament_WonMatchAdvances_LostMatchEndsWithItsPrize()
    {
        float gameTime = GameConfig.GAME_TIME;
        // GAME_TIME is static and shared, so it is cut to 0.1 seconds only for this test and put
        // back in finally.
        GameConfig.GAME_TIME = 0.1f;
        try
        {
            StartHome();
            Assert.True(Engine.Click("btnPlayTournament"));
            Engine.Run(1f);
            PlayerData draw = Bracket();
            int me = MyIndex(draw, 0);
            Assert.True(me >= 0);
            // Round 0 has eight slots, Player0_0 to Player0_7.
            Assert.Equal(8, Enumerable.Range(0, 8).Count(i => Engine.Find("Player0_" + i) != null));
            Assert.NotNull(Engine.Find("You0_" + me));
            Assert.Equal(0, Controller.CurrentRoundValue);

            PlayMatch(3, 1);
            Assert.True(Engine.Click("btnNextTournament"));
            Engine.Run(2f);
            Assert.NotNull(Engine.Find("panelTournament"));
            Assert.Equal(1, Controller.CurrentRoundValue);
            Assert.Equal(3, Bracket().groupPlayersData[0].playerData[me].score);
            // The winner moves to slot me/2 in the next round: from slot 5 it goes to You1_2.
            Assert.NotNull(Engine.Find("You1_" + me / 2));
            Assert.Equal("3", Engine.Find("Score0_" + me).GetComponent<UnityEngine.UI.Text>().text);

            PlayMatch(0, 2);
            int coins = Coins();
            Assert.True(Engine.Click("btnNextTournament"));
            Engine.Frame();
            Assert.NotNull(Engine.Find("panelResultTournament"));
            Assert.True(Controller.CurrentDoneTournament);
            // A loss in the second match means one win, which pays 200, the same as prizes[1] in
            // the round test.
            Assert.Equal(coins + 200, Coins());
            Assert.Equal("200", Engine.Find("textCoinRecieve").GetComponent<UnityEngine.UI.Text>().text);
            GameObject panel = Engine.Find("panelResultTournament");
            panel.SetActive(false);
            panel.SetActive(true); // shown again: the prize is not paid twice
            Assert.Equal(coins + 200, Coins());

            // The ad pays the prize once more; the label shows it doubled.
            Assert.True(Engine.Click("buttonDoubleCoin"));
            Assert.Equal(coins + 400, Coins());
            Assert.Equal("400", Engine.Find("textCoinRecieve").GetComponent<UnityEngine.UI.Text>().text);
            Assert.Empty(Debug.loggedExceptions);
        }
        finally { GameConfig.GAME_TIME = gameTime; }
    }

    [Fact]
    public void Rounds_OtherPairingsLeaveOneWinnerEach_PrizeFollowsTheStage()
    {
        StartHome();
        // Indexed by the number of wins: none pays 100 and three (the whole tournament) pay 1000.
        int[] prizes = { 100, 200, 400, 1000 };
        for (int wins = 0; wins <= 3; wins++)
        {
            Controller.ResetTournament();
            // Plays rounds 0 to Math.Min(wins, 2), winning all but the last. With wins = 1, round
            // 0 is won and round 1 lost. With wins = 3, all three rounds are won.
            for (int round = 0; round <= Math.Min(wins, 2); round++)
            {
                // A score of 2 to 1 wins the round and 0 to 1 loses it.
                ObscuredPrefs.SetInt("ScorePlayer", round < wins ? 2 : 0);
                ObscuredPrefs.SetInt("ScoreCPU", 1);
                EventDispatcher.Instance.PostEvent(EventID.NextRound);
                PlayerData data = Bracket();
                PlayerBaseData[] group = data.groupPlayersData[round].playerData;
                // Each pair ends with exactly one winner, who moves to slot i/2 of the next round:
                // the pair in slots 4 and 5 feeds slot 2.
                for (int i = 0; i < group.Length; i += 2)
                {
                    Assert.True(group[i].isWinner != group[i + 1].isWinner);
                    PlayerBaseData winner = group[i].isWinner ? group[i] : group[i + 1];
                    PlayerBaseData next = data.groupPlayersData[round + 1].playerData[i / 2];
                    Assert.Equal(winner.idAvatar, next.idAvatar);
                    Assert.Equal(winner.isMyPlayer, next.isMyPlayer);
                    Assert.True(winner.score > (group[i].isWinner ? group[i + 1] : group[i]).score);
                }
                Assert.Equal(round + 1, Controller.CurrentRoundValue);
            }
            // Group 3 holds the single champion, so MyIndex gives 0 only when the player won all
            // three matches.
            Controller.AutoFinishTournament();
            Assert.Equal(3, Controller.CurrentRoundValue);
            Assert.Equal(wins == 3, MyIndex(Bracket(), 3) == 0);
            Assert.Equal(prizes[wins], Controller.GetCoinRecieveTournament());
        }
        Assert.Empty(Debug.loggedExceptions);
    }

    [Fact]
    public void Keys_NewTournamentTakesOne_NoneWithout_TimerAdVideoAndShop()
    {
        StartHome();
        Controller.LoadDataTournament();
        // With the tournament marked done, Continue starts a new one, which takes a key, as the
        // checks below show.
        Controller.CurrentDoneTournament = true;
        Assert.True(Engine.Click("btnPlayTournament"));
        Engine.Run(2.5f);
        Assert.Equal("3", Engine.Find("textNumOfKey").GetComponent<UnityEngine.UI.Text>().text);

        Assert.True(Engine.Click("buttonContinue"));
        Assert.Equal(2, Controller.CurrentKeyTournament);
        Assert.False(Controller.CurrentDoneTournament);
        Assert.Equal(0, Controller.CurrentRoundValue);
        Assert.Null(Engine.Find("panelChooseSkill"));

        // One key comes back when the timer runs out.
        Engine.Frame();
        // The countdown starts at TIME_GET_KEY once the keys drop below three. Setting it to 0.5
        // and running one second gives a key back, 2 becomes 3.
        Assert.Equal(TournamentController.TIME_GET_KEY, Controller.timeCountingDown, 0);
        Controller.timeCountingDown = 0.5f;
        Engine.Run(1f);
        Assert.Equal(3, Controller.CurrentKeyTournament);

        // With no keys, Continue opens panelGetMoreKey and changes neither the done flag nor the
        // key count.
        Controller.CurrentKeyTournament = 0;
        Controller.CurrentDoneTournament = true;
        Engine.Run(1.5f);
        Assert.True(Engine.Click("buttonContinue"));
        Engine.Frame();
        Assert.NotNull(Engine.Find("panelGetMoreKey"));
        Assert.True(Controller.CurrentDoneTournament);
        Assert.Equal(0, Controller.CurrentKeyTournament);

        // 999 coins is one short: notification 2 shows and nothing is spent. With 1000 coins, all
        // of them buy three keys and the panel closes.
        LoadSceneManager.s_Instance.SaveCoin(999);
        Assert.True(Engine.Click("buttonBuyKey"));
        Assert.True(PanelNotification.Instance.groupNotification[2].gameObject.activeInHierarchy);
        Assert.Equal(0, Controller.CurrentKeyTournament);
        Assert.Equal(999, Coins());

        LoadSceneManager.s_Instance.SaveCoin(1000);
        Assert.True(Engine.Click("buttonBuyKey"));
        Assert.Equal(3, Controller.CurrentKeyTournament);
        Assert.Equal(0, Coins());
        Assert.Null(Engine.Find("panelGetMoreKey"));

        Controller.CurrentKeyTournament = 0;
        Assert.True(Engine.Click("buttonContinue"));
        Engine.Frame();
        // The video ad gives one key, 0 becomes 1.
        Assert.True(Engine.Click("buttonVideoAds"));
        Engine.Frame();
        Assert.Equal(1, Controller.CurrentKeyTournament);
        Assert.Empty(Debug.loggedExceptions);
    }
}
