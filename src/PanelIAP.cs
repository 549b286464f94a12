/*
 * Shows the player's coin total with a short pop, scaling the label to 1.2 and back over 0.3
 * seconds each way. It refreshes on every enable and whenever ShowTotalCoinInShop is posted.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ObserverFramework;

public class PanelIAP : UIController
{
   public Text textCoin;

    private int m_TotalCoin;

    float m_TimeAnimationUpdateCoin = 0.3f;

    float m_ValueScaleText = 1.2f;

    void OnEnable()
    {
        UpdateTextCoin();
    }

    // Use this for initialization
    void Start ()
    {
        this.RegisterListener(EventID.ShowTotalCoinInShop, UpdateTextCoin);
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.ShowTotalCoinInShop, UpdateTextCoin);
        }
    }

    void UpdateTextCoin(object param = null)
    {
        // Loads the total, then saves the same value back after the label is updated.
        m_TotalCoin = Singleton<LoadSceneManager>.s_Instance.LoadTotalCoin();
        textCoin.text = m_TotalCoin.ToString();

        // Each refresh starts new tweens; the second one returns the label to normal size after
        // the first completes.
        textCoin.gameObject.transform.DOScale(m_ValueScaleText,m_TimeAnimationUpdateCoin).OnComplete(() => 
        {
            textCoin.gameObject.transform.DOScale(1, m_TimeAnimationUpdateCoin);
        });

        Singleton<LoadSceneManager>.s_Instance.SaveCoin(m_TotalCoin);
    }
}
