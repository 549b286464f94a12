/*
 * Tournament result screen. Each enable reads the coin total and fetches the tournament reward,
 * then starts the delayed coin animation. It also fills the win or lose title, player name, avatar
 * and reward text. The reward is credited only once per panel instance, guarded by m_IsCoinAdded.
 * The double-coin button shows a video ad and disables itself; when DoubleCoin is posted, the
 * animation replays and the reward label shows twice the amount in textColor. The home button
 * loads the home scene and then asks the menu to open the tournament panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

public class PanelResultTournament : UIController
{
    public Text textTotalCoin;

    public Text textCoinRecieve;

    public Text textUserName;

    public Image imageAvatar;

    public Image imageShadow;

    public Image imageTitle;

    public Button buttonHome;

    public Button buttonShare;

    public Button buttonDoubleCoin;

    /// <summary>
    /// Color given to the reward label once it has been doubled.
    /// </summary>
    public Color32 textColor;

    /// <summary>
    /// Index 0 holds the win title and index 1 the loss title.
    /// </summary>
    public Sprite[] resultText = new Sprite[2];

    public EffectAddCoin effectAddCoin;

    public GameObject psCoinAdd;

    /// <summary>
    /// Fetched on every enable; doubling changes only the label, not this value.
    /// </summary>
    int m_CoinRecieve;

    /// <summary>
    /// Stays true for the object's lifetime, so re-enabling the panel does not pay the reward
    /// again.
    /// </summary>
    bool m_IsCoinAdded;

    float m_WaitTime = 1;

    #region OVERRIDE
    // Use this for initialization
    void Start()
    {
        this.RegisterListener(EventID.DoubleCoin, EffectDoubleCoin);

        if (buttonHome != null)
        {
            buttonHome.onClick.AddListener(BackHomeTournament);
        }

        if (buttonShare != null)
        {
            buttonShare.onClick.AddListener(Share);
        }

        if (buttonDoubleCoin != null)
        {
            buttonDoubleCoin.onClick.AddListener(DoubleCoin);
        }
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.DoubleCoin, EffectDoubleCoin);
        }
    }

    private void OnEnable()
    {
        textTotalCoin.text = Singleton<LoadSceneManager>.s_Instance.LoadTotalCoin().ToString();

        m_CoinRecieve = TSingleton<TournamentController>.Instance.GetCoinRecieveTournament();

        // The animation is started before the details are filled; it waits m_WaitTime, one second,
        // before it plays.
        ActiveGameObject();
        ShowInfomationPanel();
    }
    #endregion

    #region REQUIRE FUNCTION
    void ShowInfomationPanel()
    {
        // Coins are added after textTotalCoin was filled, so the shown total is the amount before
        // this reward; only the first enable adds them.
        if (!m_IsCoinAdded)
        {
            m_IsCoinAdded = true;
            Singleton<LoadSceneManager>.s_Instance.AddSubCoin(m_CoinRecieve);
        }

        if (imageTitle != null)
        {
            // GamePlayUI.isWin selects the title sprite; the shadow below is shown only on a loss.
            imageTitle.sprite = (Singleton<GamePlayUI>.s_Instance.isWin) ? resultText[0] : resultText[1];
        }

        if (imageShadow != null)
        {
            imageShadow.gameObject.SetActive(!Singleton<GamePlayUI>.s_Instance.isWin);
        }

        PlayFabUserData player = Singleton<PlayFabController>.s_Instance.currentPlayer;

        if (textUserName != null)
        {
            textUserName.text = player.userName;
        }

        if (imageAvatar != null)
        {
            // The avatar id indexes DataCommon.listAvatar directly, so it must be within that
            // list.
            imageAvatar.sprite = Singleton<DataCommon>.s_Instance.listAvatar[player.userPublisherData.idAvatar];
        }

        if (textCoinRecieve != null)
        {
            textCoinRecieve.text = m_CoinRecieve.ToString();
        }
    }

    void BackHomeTournament()
    {
        // The callback runs after the home scene has loaded and asks the menu there to open the
        // tournament tab.
        Singleton<LoadSceneManager>.s_Instance.LoadScene(SceneEnum.Home,()=> 
        {
            this.PostEvent(EventID.InMainMenu, PanelID.Tournament);
        });
    }

    void Share()
    {

    }

    void DoubleCoin()
    {
        Singleton<AdsController>.s_Instance.ShowVideoAd(TypeShowVideoAds.DoubleCoin);
        // Nothing in this class makes the button interactable again, so the ad can be requested
        // once per panel instance.
        buttonDoubleCoin.interactable = false;
    }

    void EffectDoubleCoin(object param = null)
    {
        ActiveGameObject();

        if (textCoinRecieve != null)
        {
            // Only this label shows the doubled amount; the replayed animation still uses
            // m_CoinRecieve.
            textCoinRecieve.text = (m_CoinRecieve * 2).ToString();
            textCoinRecieve.color = textColor;
        }
    }

    public void ActiveGameObject()
    {
        StartCoroutine(WaitStartAnim(m_WaitTime));
    }

    IEnumerator WaitStartAnim(float waitTime)
    {
        psCoinAdd.SetActive(false);

        yield return new WaitForSeconds(waitTime);

        // Animates the single reward amount, also when replayed after doubling.
        effectAddCoin.AnimationCoin(m_CoinRecieve);

        psCoinAdd.SetActive(true);
    }
    #endregion

}
