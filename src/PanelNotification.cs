/*
 * Drives a single notification popup with three layouts. ShowNotification opens the popup, hides
 * every group, then turns on and fills the one group that fits the type. The handlers below close
 * the popup, start a free-coin video, open the shop, or confirm a shop purchase. The purchase
 * confirmation uses the item index kept from the last BuyItemShop notice.
 */
using UnityEngine;
using ObserverFramework;

/// <summary>
/// Each value maps to one of the three groups in ShowNotification.
/// </summary>
public enum NotificationType
{
    BuySucces,
    BuyFailed,
    VideoAds,
    ChooseLevel,
    BuyItemShop,
    NotEnoughMoney,
    BackUp,
    Restore,
    CantChangeName
}

public class PanelNotification : TSingleton<PanelNotification>
{
    public GameObject panelNotification;

    /// <summary>
    /// Needs at least three entries: 0 for general messages, 1 for the shop purchase confirmation
    /// and 2 for not enough money.
    /// </summary>
    public GroupNotification[] groupNotification;

    /// <summary>
    /// Item index kept between showing the BuyItemShop notice and the press of the confirm button.
    /// </summary>
    int m_IndexItem;

    public void CloseAllNotification()
    {
        foreach (GroupNotification item in groupNotification)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void ShowNotification(NotificationType notificationType, int indexItem = 0)
    {
        panelNotification.SetActive(true);
        // Hiding all groups first leaves only the chosen one visible when notices follow each
        // other.
        CloseAllNotification();

        switch (notificationType)
        {
            case NotificationType.BuySucces:
            case NotificationType.BuyFailed:
            case NotificationType.VideoAds:
            case NotificationType.ChooseLevel:
            case NotificationType.BackUp:
            case NotificationType.Restore:
            case NotificationType.CantChangeName:
                groupNotification[0].gameObject.SetActive(true);
                groupNotification[0].SetInfomation(notificationType);
                break;

            case NotificationType.BuyItemShop:
                // Only this case stores indexItem; the other types ignore it.
                m_IndexItem = indexItem;
                groupNotification[1].gameObject.SetActive(true);
                groupNotification[1].SetInfomation(notificationType);
                break;

            case NotificationType.NotEnoughMoney:
                groupNotification[2].gameObject.SetActive(true);
                groupNotification[2].SetInfomation(notificationType);
                break;
        }
    }

    public void ClosePanelNotification()
    {
        Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.MenuTap);
        panelNotification.SetActive(false);
    }

    public void ShowVideoAds()
    {
        Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.MenuTap);

        Singleton<AdsController>.s_Instance.ShowVideoAd(TypeShowVideoAds.FreeCoin);
        // Closes through the singleton instance, which also plays the tap sound a second time.
        TSingleton<PanelNotification>.Instance.ClosePanelNotification();
        // ShowTotalCoinInShop makes PanelIAP reload and redraw the coin total as soon as the ad
        // call returns.
        this.PostEvent(EventID.ShowTotalCoinInShop);
        this.PostEvent(EventID.ClickVideoAds);
        // Each press is logged with a value of 1.
        Singleton<GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.ClickButton, "VideosUnityAds", 1);
    }

    public void ShowIAP()
    {
        this.PostEvent(EventID.InMainMenu, PanelID.IAP);
    }

    public void BuyItemShop()
    {
        // Hides without the tap sound that ClosePanelNotification plays, then posts the remembered
        // index.
        panelNotification.SetActive(false);
        this.PostEvent(EventID.BuyItemShop, m_IndexItem);
    }
}
