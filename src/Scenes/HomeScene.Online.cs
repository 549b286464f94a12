using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online part of Home: the leaderboard panel with its tabs and rows, the rows' cache
/// (LeaderboardController), the profile editor with its avatar picker, and the backup buttons.
/// Profile objects are prefixed "profile" so they differ from the login form's.
/// </summary>
public static partial class HomeScene
{
    static partial void BuildOnline(Transform canvas, HomeManager home)
    {
        // One cached table per game mode that has a board (OneMatch, Tournament).
        SceneTools.Add<LeaderboardController>("LeaderboardController").listItemLeaderboard =
            new ItemTableLeaderboard[] { new ItemTableLeaderboard(), new ItemTableLeaderboard() };

        LoadLeaderboard board = SceneTools.Add<LoadLeaderboard>("panelLeaderboard", canvas, false);
        Transform panel = board.transform;
        home.panelLeaderboard = board;

        board.tabSprite = new Sprite[] { Catalogue.Art("TabOff"), Catalogue.Art("TabOn") };
        board.medalsForPlayer = new Sprite[] { Catalogue.Art("MedalGold"), Catalogue.Art("MedalSilver"), Catalogue.Art("MedalBronze") };
        board.textColor = new Color32[] { new Color32(255, 255, 255, 255), new Color32(255, 220, 0, 255) };
        board.backgroundItemColor = new Color32[] { new Color32(40, 60, 110, 255), new Color32(30, 45, 90, 255), new Color32(0, 140, 70, 255) };

        string[] tabNames = { "ONE MATCH", "TOURNAMENT" };
        board.tabButton = new UITabButton[tabNames.Length];
        for (int i = 0; i < tabNames.Length; i++)
        {
            int mode = i;
            Button tab = SceneTools.Button("tabButton" + i, panel, () => board.ChooseTableLeaderboard(mode));
            SceneTools.Label("textTab" + i, tab.transform, tabNames[i]);
            board.tabButton[i] = tab.gameObject.AddComponent<UITabButton>();
            board.tabButton[i].imageTab = tab.image;
        }

        board.imageAvatar = SceneTools.Picture("imageAvatar", panel);
        board.buttonChangeInfo = SceneTools.Button("buttonChangeInfo", panel);
        SceneTools.Button("btnCloseLeaderboard", panel, board.ClosePanel);

        board.listTableLeaderboard = SceneTools.Add<TableLeaderboard>("listTableLeaderboard", panel);
        board.listTableLeaderboard.rowDefault = BuildRow();

        board.panelLoading = SceneTools.Label("panelLoading", panel, "Loading...").gameObject;
        board.panelLoading.SetActive(false);
        board.loadingError = SceneTools.Label("loadingError", panel, "No internet connection. Connect to see the leaderboard.").gameObject;
        board.loadingError.SetActive(false);

        board.panelChangeInfo = BuildProfile(canvas);
    }

    /// <summary>The row template TableLeaderboard copies (a prefab, outside the scene).</summary>
    static ItemLeaderboard BuildRow()
    {
        GameObject go = new GameObject("rowLeaderboard").MarkAsPrefab();
        Transform t = go.transform;
        ItemLeaderboard row = go.AddComponent<ItemLeaderboard>();
        row.backgroundColor = go.AddComponent<Image>();
        row.textOrder = SceneTools.Label("textOrder", t);
        row.medal = SceneTools.Picture("medal", t);
        row.avatar = SceneTools.Picture("avatar", t);
        row.textName = SceneTools.Label("textName", t);
        row.totalScore = SceneTools.Label("totalScore", t);
        row.winLose = SceneTools.Label("winLose", t);
        row.objLine = SceneTools.Picture("objLine", t).gameObject;
        row.objLine.SetActive(false);
        return row;
    }

    /// <summary>
    /// The name and avatar editor opened from the leaderboard, with its avatar picker, the sign-in
    /// name buttons and the backup of the player's data to PlayFab.
    /// </summary>
    static PanelChangeDisplayInfo BuildProfile(Transform canvas)
    {
        PanelChangeDisplayInfo info = SceneTools.Add<PanelChangeDisplayInfo>("panelChangeInfo", canvas, false);
        Transform panel = info.transform;

        info.inputName = SceneTools.Add<InputField>("profileInputName", panel);
        info.avatar = SceneTools.Picture("profileAvatar", panel);
        info.btnChangeAvatar = SceneTools.Button("profileBtnChangeAvatar", panel);
        info.iconSNS = new Sprite[] { Catalogue.Art("GooglePlay"), Catalogue.Art("GameCenter") };
        Button services = SceneTools.Button("profileBtnLoginServices", panel, info.LoginGameServices);
        info.btnLoginServices = services.image;
        info.textBtnSNS = SceneTools.Label("profileTextBtnSNS", services.transform);
        SceneTools.Button("profileBtnFacebook", panel, info.LoginFacebook);
        SceneTools.Button("profileBtnOK", panel, info.SetDisplayInfo);
        SceneTools.Button("profileBtnCancel", panel, () =>
        {
            info.CancelAllChange();
            info.ClosePanel();
        });
        // The controller outlives scene loads, so the buttons reach it through Instance.
        SceneTools.Button("btnBackUp", panel, () => PlayFabController.Instance.SetUpToBackUp());
        SceneTools.Button("btnRestore", panel, () => PlayFabController.Instance.GetDataRestore());

        PanelShowAvatar chooser = BuildAvatarChooser(canvas, false);
        info.panelChooseAvatar = chooser;
        SceneTools.Button("btnCloseChooseAvatar", chooser.transform, chooser.ClosePanel);
        return info;
    }
}
