using System.Reflection;
using UnityEngine;

/// <summary>
/// The Home scene's sharing part: the link buttons, the rating and promotion popups, and the
/// Facebook manager the profile panel signs in with.
/// </summary>
public static partial class HomeScene
{
    /// <summary>The promotion's games list; a run serves it from this machine through GAME_WWW_HOSTS.</summary>
    const string PROMOTION_URL = "http://promo.example.com/games.json";

    static partial void BuildSharing(Transform canvas, HomeManager home)
    {
        SceneTools.Add<FacebookManager>("FacebookManager", canvas);

        Transform links = home.panelHome != null ? home.panelHome.transform : canvas;
        SetSerialized(LinkButton<FacebookButton>("FacebookButton", links), "m_UriFb", "https://www.facebook.com/SelleNex");
        LinkButton<LikeButton>("LikeButton", links);
        SetSerialized(LinkButton<MoreGameButton>("MoreGameButton", links), "m_AndroidLink", "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
        LinkButton<ShareButton>("ShareButton", links);

        // Each tap on Play counts a level played (a persistent call of the scene file).
        RateUs rateUs = Popup<RateUs>("RateUs", canvas);
        if (home.btnPlayOneMatch != null) home.btnPlayOneMatch.onClick.AddListener(rateUs.CheckIfPromptRateDialogue);

        Promotion promotion = Popup<Promotion>("Promotion", canvas);
        promotion.url = PROMOTION_URL;
        promotion.screenType = ScreenType.Horizontal;
        promotion.imagePromo = SceneTools.Picture("imagePromo", promotion.popupCanvasGroup.transform);
    }

    /// <summary>A menu button that acts on pointer click (BaseButton), without a Button.</summary>
    static T LinkButton<T>(string name, Transform parent) where T : BaseButton
    {
        return SceneTools.Picture(name, parent).gameObject.AddComponent<T>();
    }

    /// <summary>A popup with its faded box and its three buttons, named "Popup.btnYes" and so on.</summary>
    static T Popup<T>(string name, Transform canvas) where T : PopupBase
    {
        T popup = SceneTools.Add<T>(name, canvas);
        popup.popupCanvasGroup = SceneTools.Add<CanvasGroup>("Popup" + name, popup.transform);
        Transform box = popup.popupCanvasGroup.transform;
        popup.btnYes = SceneTools.Button(name + ".btnYes", box);
        popup.btnNo = SceneTools.Button(name + ".btnNo", box);
        popup.btnLater = SceneTools.Button(name + ".btnLater", box);
        return popup;
    }

    /// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
    static void SetSerialized(Component component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
    }
}
