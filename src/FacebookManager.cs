/*
 * Drives Facebook login, the lookup of the player's name and screenshot sharing through one
 * persistent instance. Awake keeps the first instance as the static singleton and destroys later
 * copies, then either initializes the SDK or activates the app. ShareScreenshot starts a read
 * login and a capture coroutine. The capture stores JPEG bytes, flashes the shutter and then opens
 * the dialog, and ShareFacebook posts those bytes with the typed message to the Graph photos
 * endpoint. A successful login chains a name request, which passes the name to PlayFabController,
 * and a publish permission request. Share outcomes and connectivity problems appear in a sliding
 * notification panel.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FacebookManager : MonoBehaviour
{
    public static bool IsNeedCancelMessage = false;

    /// <summary>
    /// Set by the first Awake; any later instance finds it non-null and destroys itself.
    /// </summary>
    private static FacebookManager m_Instance;

    public static FacebookManager Instance { get { return m_Instance; } }


    public UIController panelDialog;
	public GameObject panelNotification;
	public Text textNotification;
	public InputField textInput;
	public GameObject shutter;
	public RawImage imageShare;
	public WWWForm wwwForm;

	/// <summary>
	/// Local Y distance the notification panel slides down before returning.
	/// </summary>
	public float distance = 100f;

    /// <summary>
    /// Gates the re-share in OnPublishActionsResult; a granted publish permission restarts
    /// ShareScreenshot only while this is true.
    /// </summary>
    private bool m_IsCallingShare;

    /// <summary>
    /// JPEG bytes of the last capture; null until TakeScreenshot has run, so ShareFacebook posts
    /// nothing before then.
    /// </summary>
    private byte[] m_ScreenShot;

    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            // DontDestroyOnLoad applies only to root objects, so a child instance is kept only if
            // its parent is kept.
            if (transform.parent == null)
            {
                DontDestroyOnLoad(this);
            }
            // Init completes asynchronously and InitCallback activates the app; an already
            // initialized SDK is activated directly.
            if (!FB.IsInitialized)
            {   
                FB.Init(InitCallback, OnHideUnity);
                
            }
            else
            {
                FB.ActivateApp();
            }
        }
        else if (this != m_Instance)
        {
            Destroy(gameObject);
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            Debug.Log(String.Format("FacebookManager OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'", FB.IsLoggedIn, FB.IsInitialized));
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        
    }

    void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
			Debug.Log(FB.IsLoggedIn);
            AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    public void LoginFB()
    {
        // OnLoginResult handles the outcome, and publish permission is requested separately once
        // this read login succeeds.
        FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, OnLoginResult);
    }

    public void GetUserNamePlayer()
    {
        FB.API("me?fields=name", HttpMethod.GET, GetFacebookData);
    }

    void GetFacebookData(IGraphResult result)
    {
        // The request asks only for the name field; a failed request has none and sets nothing.
        if (result.ResultDictionary == null || !result.ResultDictionary.ContainsKey("name"))
        {
            return;
        }
        string name = result.ResultDictionary["name"].ToString();

        // Passes only the name, with null for the other two display values.
        Singleton<PlayFabController>.s_Instance.SetPlayerDisplayInfo(name, null, null);
    }

    public void ShareFB()
    {
        FB.ShareLink(new System.Uri("https://developers.facebook.com/"),
             "Super Star Head Soccer",
             "Download and play with me",
             new System.Uri("http://media.example/share.png"),
             ShareCallback);
    }

    private void ShareCallback(IResult result)
    {
        if (result == null)
        {
            Debug.Log("Null");
            return;
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error " + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
			textNotification.text = "Share image to your Facebook successfully";
			AnimNotification();
        }
    }

	public void ShareScreenshot()
	{
		// With no connection, no login or capture happens; only the notification is shown.
		if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            LoginFB();
            StartCoroutine(TakeScreenshot());
		}
		else
		{
			textNotification.text = "Please check your internet connection";
			AnimNotification();
		}
	}

    private IEnumerator TakeScreenshot()
    {
        int width = Screen.width;
        int height = Screen.height;
        // Full-screen RGB24 without mipmaps, so the ReadPixels call below fills it exactly.
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // ReadPixels must run after the frame has finished rendering, or it reads an incomplete
        // back buffer.
        yield return new WaitForEndOfFrame();

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // Quality 65 out of 100 keeps the upload small.
        m_ScreenShot = tex.EncodeToJPG(65);

        // Shows the captured texture as a preview.
        imageShare.texture = tex;
		shutter.SetActive(true);
        Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.ScreenShot);

        StartCoroutine(WaitCloseShutter());
    }

    private IEnumerator WaitCloseShutter()
    {
		// A realtime wait, so the shutter still closes when Time.timeScale is zero.
		yield return new WaitForSecondsRealtime(0.2f);

		shutter.SetActive(false);

		panelDialog.OpenPanel();
    }

    public void ShareFacebook()
    {
		// The dialog closes even when there is no screenshot to send.
		panelDialog.ClosePanel();

        if (m_ScreenShot != null)
        {
            // A new form on each share, so fields from an earlier post are not sent again.
            wwwForm = new WWWForm();
			wwwForm.AddBinaryData("image", m_ScreenShot, "Screenshot.jpg");
			wwwForm.AddField("message", textInput.text);

			// ShareCallback reports the result, and only a non-empty raw result counts as success.
			FB.API("me/photos", HttpMethod.POST, ShareCallback, wwwForm);
        }
    }

    private void OnLoginResult(IResult result)
    {
        // A null result logs out instead of continuing the login chain.
        if (result == null)
        {
            FB.LogOut();
			return;
        }
        if (FB.IsLoggedIn)
        {
            GetUserNamePlayer();
            // Publish permission needs a second login call after the read login; its result goes
            // to OnPublishActionsResult.
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, OnPublishActionsResult);
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }


    void OnPublishActionsResult(IResult result)
    {
        if (result == null)
        {
            return;
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("Error - Check log for details\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            Debug.Log("Cancelled PublishActions login - Check log for details \n" + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.RawResult) && m_IsCallingShare)
        {
            ShareScreenshot();
        }
    }

	private void AnimNotification()
	{
		// The start Y is read once, so the return tween goes back to it.
		float startPos = panelNotification.transform.localPosition.y;

		// Slides down over 1 second, then after a 2 second delay slides back over 0.5 seconds.
		panelNotification.transform.DOLocalMoveY(startPos - distance, 1)
								  .OnComplete(() =>
		{
			panelNotification.transform.DOLocalMoveY(startPos, 0.5f)
									  .SetDelay(2);
		});
	}
}
