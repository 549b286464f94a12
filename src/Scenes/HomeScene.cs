using CodeStage.AntiCheat.ObscuredTypes;
using Plugin;
using UnityEngine;
using UnityEngine.UI;
using WelraVex;

/// <summary>
/// The Home scene: the menu with its managers, panels and buttons, as the scene file holds them.
/// The shop, online, tournament and sharing parts are built by the partial methods of the files beside it.
/// </summary>
public static partial class HomeScene
{
    /// <summary>Characters offered by the first-run picker (the free heads of the catalogue).</summary>
    const int FIRST_CHARACTERS = 4;
    /// <summary>Bot levels the player can pick (HomeManager turns level 3 and above into 2).</summary>
    const int LEVELS = 3;

    public static void Build()
    {
        BuildPersistent();
        SoundManager sound = SceneTools.Add<SoundManager>("SoundManager");
        DataCommon data = Catalogue.CreateDataCommon();
        SceneTools.Add<GameServiceController>("GameServiceController");
        SceneTools.Add<ManagerAds>("ManagerAds");
        SceneTools.Add<AdsController>("AdsController");
        SceneTools.Add<PanelIAPController>("PanelIAPController");

        Transform canvas = SceneTools.Obj("Canvas").transform;
        HomeManager home = SceneTools.Add<HomeManager>("HomeManager");
        BuildPanelHome(canvas, home);
        BuildSetting(canvas, home, sound);
        BuildChooseCharacter(canvas, home, data.GetSkinByType<HeadSkinManager>());
        BuildChooseLevel(canvas, home);
        home.panelLogin = BuildLogin(canvas);

        BuildShop(canvas, home);
        BuildOnline(canvas, home);
        BuildTournament(canvas, home);
        BuildSharing(canvas, home);
    }

    static partial void BuildShop(Transform canvas, HomeManager home);
    static partial void BuildOnline(Transform canvas, HomeManager home);
    static partial void BuildTournament(Transform canvas, HomeManager home);
    static partial void BuildSharing(Transform canvas, HomeManager home);

    /// <summary>
    /// The roots that outlive scene loads (a later load's copies destroy themselves): the scene loader
    /// with its loading spinner, PlayFab with one leaderboard per GameMode statistic (its dataBackUp is the
    /// serializer's default), analytics and its tracker.
    /// </summary>
    static void BuildPersistent()
    {
        LoadSceneManager loader = SceneTools.Add<LoadSceneManager>("LoadSceneManager");
        PanelLoading loading = SceneTools.Add<PanelLoading>("PanelLoading", loader.transform);
        loading.imageLoading = SceneTools.Picture("imageLoading", loading.transform);

        PlayFabController playFab = SceneTools.Add<PlayFabController>("PlayFabController");
        GameMode[] modes = { GameMode.OneMatch, GameMode.Tournament };
        playFab.leaderboard = new PlayFabLeaderboard[modes.Length];
        foreach (GameMode mode in modes)
            playFab.leaderboard[(int)mode] = new PlayFabLeaderboard { name = StringEnum.GetDisplayText(mode), id = (int)mode };

        GoogleAnalyticsControl analytics = SceneTools.Add<GoogleAnalyticsControl>("GoogleAnalyticsControl");
        analytics.analytics = analytics.gameObject.AddComponent<GoogleAnalyticsV4>();
    }

    static void BuildPanelHome(Transform canvas, HomeManager home)
    {
        home.panelHome = SceneTools.Add<PanelHome>("panelHome", canvas);
        Transform panel = home.panelHome.transform;
        home.btnPlayOneMatch = SceneTools.Button("btnPlayOneMatch", panel);
        home.btnPlayTournament = SceneTools.Button("btnPlayTournament", panel);
        home.btnSetting = SceneTools.Button("btnSetting", panel);
        home.btnShop = SceneTools.Button("btnShop", panel);
        home.btnMoreGame = SceneTools.Button("btnMoreGame", panel);
        home.btnLeaderboard = SceneTools.Button("btnLeaderboard", panel);
    }

    /// <summary>
    /// The settings panel: the music toggle (its state is the saved "StateMusic", a change goes to
    /// SoundManager.SetMusicVolume, which saves it) and the about panel it opens.
    /// </summary>
    static void BuildSetting(Transform canvas, HomeManager home, SoundManager sound)
    {
        UIController setting = SceneTools.Add<UIController>("panelSetting", canvas, false);
        home.panelSetting = setting;
        Toggle music = SceneTools.Add<Toggle>("toggleMusic", setting.transform);
        music.isOn = ObscuredPrefs.GetBool("StateMusic", true);
        music.onValueChanged.AddListener(sound.SetMusicVolume);
        SceneTools.Label("textMusic", music.transform, "Music");

        PanelInfo info = SceneTools.Add<PanelInfo>("panelInfo", canvas, false);
        home.panelInfo = info;
        info.btnEmail = SceneTools.Button("btnEmail", info.transform);
        info.btnRateUs = SceneTools.Button("btnRateUs", info.transform);
        info.btnFacebook = SceneTools.Button("btnFacebook", info.transform);
        SceneTools.Button("btnCloseInfo", info.transform, info.ClosePanel);

        SceneTools.Button("btnInfo", setting.transform, info.OpenPanel);
        SceneTools.Button("btnCloseSetting", setting.transform, setting.ClosePanel);
    }

    /// <summary>The first-run character picker: one cell per free head; OK is enabled by a choice.</summary>
    static void BuildChooseCharacter(Transform canvas, HomeManager home, HeadSkinManager heads)
    {
        PanelChooseCharacter panel = SceneTools.Add<PanelChooseCharacter>("panelChooseCharacter", canvas, false);
        home.panelChooseCharacter = panel;
        panel.btnChooseChars = new ButtonChooseCharacter[FIRST_CHARACTERS];
        for (int i = 0; i < FIRST_CHARACTERS; i++)
        {
            Button cell = SceneTools.Button("btnChooseChar" + i, panel.transform);
            panel.btnChooseChars[i] = new ButtonChooseCharacter
            {
                btnTarget = cell,
                imgHead = SceneTools.Picture("imgHead" + i, cell.transform, heads.GetData(i).Head),
                imgFace = SceneTools.Picture("imgFace" + i, cell.transform, heads.GetData(i).Face.NormalEmotion),
                signalElementUsed = SceneTools.Obj("signalElementUsed" + i, cell.transform, false),
            };
        }
        panel.btnOK = SceneTools.Button("btnOK", panel.transform);
        panel.btnOK.interactable = false;
    }

    /// <summary>
    /// The level and skill picker of a single match: the level buttons call ChooseLevel, the skill
    /// cells are copied from an inactive template into the content, Continue starts the match.
    /// </summary>
    static void BuildChooseLevel(Transform canvas, HomeManager home)
    {
        PanelChooseLevel panel = SceneTools.Add<PanelChooseLevel>("panelChooseLevel", canvas, false);
        home.panelChooseLevel = panel;
        panel.gameModeToStart = GameMode.OneMatch;
        home.btnStatus = new ButtonStatus { btnNormal = Catalogue.Art("btnLevelNormal"), btnClicked = Catalogue.Art("btnLevelClicked") };
        home.btnsLevel = new Button[LEVELS];
        for (int i = 0; i < LEVELS; i++)
        {
            int level = i;
            home.btnsLevel[i] = SceneTools.Button("btnLevel" + i, panel.transform, () => panel.ChooseLevel(level));
        }

        panel.content = SceneTools.Obj("contentSkill", panel.transform).transform;
        ItemSkillBase item = SceneTools.Add<ItemSkillBase>("itemSkill", panel.content, false);
        item.imageIcon = item.gameObject.AddComponent<Image>();
        item.imageChoose = SceneTools.Picture("imageChoose", item.transform);
        item.textName = SceneTools.Label("textName", item.transform);
        item.iconLock = SceneTools.Picture("iconLock", item.transform).gameObject;
        panel.itemDefault = item;

        panel.btnContinue = SceneTools.Button("btnContinue", panel.transform);
        SceneTools.Button("btnCloseChooseLevel", panel.transform, panel.ClosePanel);
    }

    /// <summary>
    /// The first-run login panel: the loading bar, then the name and avatar form with the avatar grid
    /// (copied from an inactive cell template) and the platform sign-in button.
    /// </summary>
    static UIController BuildLogin(Transform canvas)
    {
        PanelLogin login = SceneTools.Add<PanelLogin>("PanelLogin", canvas, false);

        PanelLoadingLogin loading = SceneTools.Add<PanelLoadingLogin>("panelLoading", login.transform);
        login.panelLoading = loading.gameObject;
        loading.sliderLoading = SceneTools.Add<Slider>("sliderLoading", loading.transform);
        loading.textLoading = SceneTools.Label("textLoading", loading.transform, "0%");

        Transform form = SceneTools.Obj("panelLogin", login.transform, false).transform;
        login.panelLogin = form.gameObject;
        login.inputName = SceneTools.Add<InputField>("inputName", form);
        login.inputName.characterLimit = PlayFabController.MAX_LENGTH_DISPLAYNAME;
        login.avatar = SceneTools.Picture("avatar", form);
        login.btnChangeAvatar = login.avatar.gameObject.AddComponent<Button>();

        login.panelChooseAvatar = BuildAvatarChooser(form, true);

        login.iconSNS = new Sprite[GameConfig.TEXT_SNS.Length];
        for (int i = 0; i < login.iconSNS.Length; i++)
            login.iconSNS[i] = Catalogue.Art(GameConfig.TEXT_SNS[i]);
        Button sns = SceneTools.Button("btnLoginServices", form, login.LoginGameServices);
        login.btnLoginServices = sns.image;
        login.textBtnSNS = SceneTools.Label("textBtnSNS", sns.transform);

        login.btnSubmit = SceneTools.Button("btnSubmit", form);
        return login;
    }

    /// <summary>
    /// An avatar picker (the login form's and the profile's): its grid is copied from the prefab
    /// cell, one per avatar, when it starts.
    /// </summary>
    static PanelShowAvatar BuildAvatarChooser(Transform parent, bool active)
    {
        PanelShowAvatar chooser = SceneTools.Add<PanelShowAvatar>("panelChooseAvatar", parent, active);
        chooser.content = SceneTools.Obj("contentAvatar", chooser.transform).transform;
        GameObject cell = new GameObject("itemAvatar").MarkAsPrefab();
        chooser.itemAvatar = cell.AddComponent<ItemChangeAvatar>();
        chooser.itemAvatar.avatar = cell.AddComponent<Image>();
        cell.AddComponent<Button>().onClick.AddListener(chooser.itemAvatar.ChooseAvatar);
        chooser.itemAvatar.effect = SceneTools.Picture("effect", cell.transform).gameObject;
        return chooser;
    }
}
