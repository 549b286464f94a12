/*
 * Adds the tournament controller and its hidden panels to the Home scene, hands each part to a
 * PanelTournament field, and gives the finished panel to HomeManager last. Each bracket slot is
 * reachable two ways: through its stage's GroupController and through one flat list across all
 * stages.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneTools;

public static partial class HomeScene
{
    /// <summary>
    /// The tournament: the controller, the bracket of eight (one GroupController per stage; the scores
    /// of a stage sit on its score board, shown once the next stage is), the keys, the prizes, the
    /// key shop and the skill choice that starts a Tournament match.
    /// </summary>
    static partial void BuildTournament(Transform canvas, HomeManager home)
    {
        Add<TournamentController>("TournamentController");
        PanelTournament panel = Add<PanelTournament>("panelTournament", canvas, false);
        Transform t = panel.transform;
        Button("btnCloseTournament", t, panel.ClosePanel);
        panel.buttonInfo = Button("buttonInfo", t);
        panel.textNumOfKey = Label("textNumOfKey", t);
        panel.sliderCountingTime = Add<Slider>("sliderCountingTime", t);
        panel.buttonContinue = Button("buttonContinue", t);
        panel.textButton = Label("textButton", panel.buttonContinue.transform, "Continue");

        // The stage sizes add up to 8 + 4 + 2 + 1 = 15, the length of the flat list below, so a
        // change here must change that length too.
        int[] sizes = { 8, 4, 2, 1 };
        panel.listPlayerTournament = new PlayerBaseTournament[15];
        // n runs across stages, so the first slot of stage 1 lands at flat index 8 and the single
        // final slot at index 14.
        for (int g = 0, n = 0; g < sizes.Length; g++)
        {
            GroupController group = Add<GroupController>("Group" + g, t);
            group.listPlayer = new PlayerBaseTournament[sizes[g]];
            // Only stages 0 to 2 get a score board, so the final's one slot gets no textScore.
            if (g < 3) panel.groupScoreBoard[g] = Obj("ScoreBoard" + g, group.transform, false);
            for (int i = 0; i < sizes[g]; i++, n++)
            {
                PlayerBaseTournament slot = Picture("Player" + g + "_" + i, group.transform).gameObject.AddComponent<PlayerBaseTournament>();
                // The stage number is cast straight to CurrentRound, so that enum's values must
                // run 0 to 3 in stage order.
                slot.roundType = (CurrentRound)g;
                // indexData is the position within the stage, not the flat index n.
                slot.indexData = i;
                slot.iconAvatar = slot.GetComponent<Image>();
                slot.imageMyPlayer = Label("You" + g + "_" + i, slot.transform, "You").gameObject;
                if (g < 3) slot.textScore = Label("Score" + g + "_" + i, panel.groupScoreBoard[g].transform, "0");
                slot.colorOfScore.winColor = new Color32(0, 200, 0, 255);
                slot.colorOfScore.loseColor = new Color32(200, 0, 0, 255);
                // Every slot starts hidden.
                slot.gameObject.SetActive(false);
                // The same slot object goes into both arrays, so a change made through one is seen
                // through the other.
                group.listPlayer[i] = panel.listPlayerTournament[n] = slot;
            }
        }

        PanelTournamentInfo info = Add<PanelTournamentInfo>("panelTournamentInfo", canvas, false);
        // There are four prize labels, one per stage count.
        info.textPrize = new Text[4];
        for (int i = 0; i < info.textPrize.Length; i++)
            info.textPrize[i] = Label("textPrize" + i, info.transform);
        Button("btnCloseTournamentInfo", info.transform, info.ClosePanel);
        panel.panelInfo = info;

        PanelGetMoreKey moreKey = Add<PanelGetMoreKey>("panelGetMoreKey", canvas, false);
        moreKey.buttonVideoAds = Button("buttonVideoAds", moreKey.transform);
        moreKey.buttonBuyKey = Button("buttonBuyKey", moreKey.transform);
        moreKey.textPriceMoreKey = Label("textPriceMoreKey", moreKey.buttonBuyKey.transform);
        Button("btnCloseGetMoreKey", moreKey.transform, moreKey.ClosePanel);
        panel.panelGetMoreKey = moreKey;

        // The skill choice of a tournament match: a PanelChooseLevel that starts the Tournament mode.
        PanelChooseLevel skills = Add<PanelChooseLevel>("panelChooseSkill", canvas, false);
        skills.gameModeToStart = GameMode.Tournament;
        skills.content = Obj("contentSkill", skills.transform).transform;
        // This skill cell template has no parent, like the avatar cell in BuildAvatarChooser, and
        // is not put in the content.
        GameObject item = new GameObject("ItemSkill");
        item.MarkAsPrefab();
        skills.itemDefault = item.AddComponent<ItemSkillBase>();
        skills.itemDefault.imageIcon = item.AddComponent<Image>();
        skills.itemDefault.imageChoose = Picture("imageChoose", item.transform);
        skills.itemDefault.textName = Label("textName", item.transform);
        skills.btnContinue = Button("btnContinueTournament", skills.transform);
        Button("btnCloseChooseSkill", skills.transform, skills.ClosePanel);
        panel.panelChooseSkill = skills;

        home.panelTournament = panel;
    }
}
