/*
 * Keeps one object across scenes that loads scenes with events around each load, quits the app,
 * and keeps the coin total in ObscuredPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using ObserverFramework;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadSceneManager : PersistentSingleton<LoadSceneManager>
{
    [HideInInspector]
    public bool isLogin = false;
    public GameMode gameMode;
    System.Action m_ActionLoadScene;
    public void LoadScene(SceneEnum sceneEnum, System.Action myAction = null)
    {
        // Only one callback is held, so a second call before the first load ends replaces it.
        m_ActionLoadScene = myAction;
        this.PostEvent(EventID.LoadingScene);
        StartCoroutine(Load(sceneEnum));
    }

    private IEnumerator Load(SceneEnum sceneEnum)
    {
        // The enum member's name is used as the scene name, so it must match a scene in the build;
        // the loop waits one frame per pass until loading completes, then runs the callback before
        // posting LoadedScene.
        var asyncOperation = SceneManager.LoadSceneAsync(sceneEnum.ToString());
        while (!asyncOperation.isDone)
        {
            yield return null;
        }
        if (m_ActionLoadScene != null)
        {
            m_ActionLoadScene.Invoke();
        }
        this.PostEvent(EventID.LoadedScene);
    }

    public void LoadSceneName(string nameScene)
    {
        SceneManager.LoadScene(nameScene);
    }
    
    public void ExitGame(){

        Application.Quit();
    }

    public void AddSubCoin(int coinNumber)
    {
        int resultCoin = LoadTotalCoin();
        // A negative amount spends: with 100 coins, -150 fails because 100 < 150 and only a notice
        // is shown, while -80 saves 20.
        if(resultCoin >= - coinNumber)
        {
            resultCoin += coinNumber;
            SaveCoin(resultCoin);
        }
        else
        {
            TSingleton<PanelNotification>.Instance.ShowNotification(NotificationType.NotEnoughMoney, 0);
        }
    }

    public void SaveCoin(int coinNumber)
    {
        ObscuredPrefs.SetInt("DataTotalCoin", coinNumber);
    }

    public int LoadTotalCoin()
    {
        int result = 0;
        if (ObscuredPrefs.HasKey("DataTotalCoin"))
        {
            result = ObscuredPrefs.GetInt("DataTotalCoin");
        }
        else
        {
            result = 0;
        }
        return result;
    }
}
