/*
 * Shows a spinning loading image during scene changes. LoadingScene activates the panel and
 * restarts the loop coroutine, replacing any running one. LoadedScene only clears the flag, and
 * the loop hides the panel on its next pass.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

public class PanelLoading : UIController
{
    public Image imageLoading;

    float m_TimeLoading = 5;

    Vector3 m_VectorRoate = new Vector3(0, 0, -360);

    /// <summary>
    /// Handle to the running loop, so that a new show can stop the old one.
    /// </summary>
    IEnumerator m_CoroutineLoading;

    /// <summary>
    /// Set by LoadingScene and cleared by LoadedScene; the loop checks it once per frame.
    /// </summary>
    bool m_IsLoading;

    // Use this for initialization
    void Start()
    {
        this.RegisterListener(EventID.LoadingScene, OnShowLoading);
        this.RegisterListener(EventID.LoadedScene, OnHideLoading);
        // Active only to register; hidden until a scene change starts.
        SetActive(false);
    }

    void OnShowLoading(object param = null)
    {
        m_IsLoading = true;

        SetActive(true);

        if (m_CoroutineLoading != null)
        {
            // Stopping the previous loop keeps a single coroutine driving the panel.
            StopCoroutine(m_CoroutineLoading);
        }

        m_CoroutineLoading = Loading();
        StartCoroutine(m_CoroutineLoading);
    }

    void OnHideLoading(object param = null)
    {
        m_IsLoading = false;
    }

    IEnumerator Loading()
    {
        while (m_IsLoading)
        {
            RotateImage();

            yield return new WaitForEndOfFrame();
        }

        // The panel is hidden here, up to one frame after LoadedScene.
        SetActive(false);
    }

    private void OnDestroy()
    {
        if (EventDispatcher.HasInstance())
        {
            EventDispatcher.Instance.RemoveListener(EventID.LoadingScene, OnShowLoading);
            EventDispatcher.Instance.RemoveListener(EventID.LoadedScene, OnHideLoading);
        }
    }

    void RotateImage()
    {
        if (imageLoading != null)
        {
            // Requests an endless five-second full turn from DOTween, and is called on every pass
            // of the loop.
            imageLoading.transform.DORotate(m_VectorRoate, m_TimeLoading, RotateMode.FastBeyond360).SetLoops(-1);
        }
    }
}
