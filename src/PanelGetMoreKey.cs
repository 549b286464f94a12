/*
 * Offers two ways to gain tournament keys: watching a video ad, or paying 1000 coins for three
 * keys. Both paths close the panel, except that a purchase without enough coins shows the
 * not-enough-money notice and leaves the panel open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGetMoreKey : UIController
{
    public Button buttonVideoAds;

    public Button buttonBuyKey;

    public Text textPriceMoreKey;

    void Start()
    {
        buttonBuyKey.onClick.AddListener(Buy3Keys);
        buttonVideoAds.onClick.AddListener(WatchVideoToGetKey);

        // The price label is optional.
        if (textPriceMoreKey)
        {
            textPriceMoreKey.text = 1000.ToString() + " coin";
        }
          
    }

    void WatchVideoToGetKey()
    {
        Singleton<AdsController>.s_Instance.ShowVideoAd(TypeShowVideoAds.GetMoreKey);
        ClosePanel();
    }

    void Buy3Keys()
    {
        int totalCoin = Singleton<LoadSceneManager>.s_Instance.LoadTotalCoin();

        // The balance is checked before deducting, and exactly 1000 coins is enough.
        if (totalCoin >= 1000)
        {
            Singleton<LoadSceneManager>.s_Instance.AddSubCoin(-1000);
            TSingleton<TournamentController>.Instance.CurrentKeyTournament += 3;
            ClosePanel();
        }
        else
        {
            TSingleton<PanelNotification>.Instance.ShowNotification(NotificationType.NotEnoughMoney);
        }
    }
}
