/*
 * Panel for editing the local player's display name and avatar. On enable it reads the player
 * record from PlayFabController and the avatar sprites from DataCommon, then shows the current
 * avatar and name. ChooseAvatar events update the preview and indexAvatar, and ChangeDisPlayName
 * events refresh the name field. SetDisplayInfo sends the name and avatar index to
 * PlayFabController only when either differs from the stored values, then shows loading and
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using ObserverFramework;
using DG.Tweening;
using Plugin;

public class ChangeDisplayInfo : UIController
{
    [HideInInspector]
    public int indexAvatar;

    [HideInInspector]
    public UserPublisherData userData;

    [HideInInspector]
    public Sprite[] listAvatar;

    public InputField inputName;
    public UIController panelChooseAvatar;
    public Image avatar;
    public Sprite[] iconSNS;
    public Text textBtnSNS;
    public Button btnChangeAvatar;
    public Image btnLoginServices;

    public virtual void Start()
    {
        // These listeners last for the object's lifetime, while the button listener is added in
        // OnEnable and removed in OnDisable so it is never attached twice.
        this.RegisterListener(EventID.ChooseAvatar, ChangeAvatar);
        this.RegisterListener(EventID.ChangeDisPlayName, ShowPlayerName);
    }

    void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ChooseAvatar, ChangeAvatar);
            EventDispatcher.Instance.RemoveListener(EventID.ChangeDisPlayName, ShowPlayerName);
           
        }
    }

    public virtual void OnEnable()
    {
        userData = PlayFabController.Instance.currentPlayer.userPublisherData;
        listAvatar = DataCommon.Instance.listAvatar;

        if (userData != null && listAvatar != null)
        {
            indexAvatar = userData.idAvatar;
            // idAvatar indexes listAvatar directly, so it must lie within the sprite array.
            avatar.sprite = listAvatar[indexAvatar];
        }

        if (btnChangeAvatar != null)
        {
            btnChangeAvatar.onClick.AddListener(OpenPanelChooseAvatar);
        }

        ShowPlayerName();

        // Each opening resets the service button to the first icon and text.
        btnLoginServices.sprite = iconSNS[0];
        textBtnSNS.text = GameConfig.TEXT_SNS[0];
    }

    public virtual void OnDisable()
    {

        if (btnChangeAvatar != null)
        {
            btnChangeAvatar.onClick.RemoveListener(OpenPanelChooseAvatar);
        }
    }

    /// <summary>
    /// With no argument it reloads the name stored on PlayFabController; with an argument it shows
    /// that string, as posted with ChangeDisPlayName.
    /// </summary>
    public virtual void ShowPlayerName(object param = null)
    {
        if (param == null && inputName != null)
        {
            inputName.text = PlayFabController.Instance.currentPlayer.userName;
        }
        else if(param != null)
        {
            inputName.text = (string)param;
        }
    }

    public virtual void SetDisplayInfo()
    {
        // Nothing is sent when both the typed name and the chosen avatar match the stored ones;
        // the panel just closes.
        if (inputName.text.Equals(PlayFabController.Instance.GetNamePlayer())
            && indexAvatar == PlayFabController.Instance.currentPlayer.userPublisherData.idAvatar)
        {
            ClosePanel();
            return;
        }

        // The failure callback shows the can't-change-name notification; the avatar index is sent
        // by a separate call.
        PlayFabController.Instance.SetPlayerDisplayInfo(inputName.text, null, ShowPopupChangeDisplayNameFail);

        PlayFabController.Instance.UpdateUserData(indexAvatar);

        this.PostEvent(EventID.ShowLoading, true);

        ClosePanel();
    }

    public virtual void CancelAllChange()
    {
        // Reverts only the pending index; the avatar image keeps the last previewed sprite.
        indexAvatar = PlayFabController.Instance.currentPlayer.userPublisherData.idAvatar;
    }
    public virtual void ChangeAvatar(object param = null)
    {
        // param must be a boxed int, as ItemChangeAvatar posts; any other type throws on the cast.
        int index = (int)param;
        avatar.sprite = listAvatar[index];
        indexAvatar = index;
    }

    void ShowPopupChangeDisplayNameFail()
    {
        TSingleton<PanelNotification>.Instance.ShowNotification(NotificationType.CantChangeName, 0);
    }

    public void LoginFacebook()
    {
        // When already logged in to Facebook it only fetches the name; otherwise it starts the
        // login.
        if (FB.IsLoggedIn)
        {
            FacebookManager.Instance.GetUserNamePlayer();
        }
        else
        {
            FacebookManager.Instance.LoginFB();
        }
        SoundManager.Instance.PlayOnShoot(SoundType.MenuTap);
    }

    public override void ClosePanel()
    {
        base.ClosePanel();

    }

    public virtual void OpenPanelChooseAvatar()
    {
        if(panelChooseAvatar != null)
        {
            panelChooseAvatar.OpenPanel();
        }
    }

    public void LoginGameServices()
    {

        Plugin.GameServiceController.instance.GetNamePlayer();
        SoundManager.Instance.PlayOnShoot(SoundType.MenuTap);
    }
}
