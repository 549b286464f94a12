/*
 * End-of-match result panel. On enable it shows only the button group for the saved game mode. On
 * its first start it waits one second, then plays the coin animation with the match reward and
 * turns on the coin particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelResult : UIController
{
    public EffectAddCoin effectAddCoin;

    public GameObject psCoinAdd;

    public GameObject[] groupButton = new GameObject[2];

    float m_WaitTime = 1;

    private void OnEnable()
    {
        GameMode gameMode = (GameMode)CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("GameMode");

        foreach (GameObject item in groupButton)
        {
            item.SetActive(false);
        }

        // The GameMode value indexes groupButton directly, so with two groups it must be 0 or 1.
        groupButton[(int)gameMode].SetActive(true);

    }

    // Use this for initialization
    void Start()
    {
        // Start runs once per object, so re-enabling the panel does not replay the coin animation.
        ActiveGameObject();
    }

    public void ActiveGameObject()
    {
        StartCoroutine(WaitStartAnim(m_WaitTime));
    }

    IEnumerator WaitStartAnim(float waitTime)
    {
        // Hidden first, so the particles appear together with the animation.
        psCoinAdd.SetActive(false);

        yield return new WaitForSeconds(waitTime);

        effectAddCoin.AnimationCoin(Singleton<GameController>.s_Instance.rewardCoin);

        psCoinAdd.SetActive(true);
    }
}
