/*
 * A base popup that fades a CanvasGroup in or out over one second with DOTween. Button listeners
 * are attached only when the fade-in finishes and detached when the fade-out finishes, so clicks
 * during a fade do nothing. By default every button just hides the popup, and subclasses override
 * the click handlers to add their own actions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupBase : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// These are store link prefixes; subclasses append an app id to them.
    /// </summary>
    protected const string IOSURL = "itms-apps://itunes.apple.com/app/id";
	protected const string ANDROIDURL = "market://details?id=";

	#endregion

    #region UI

    public Button btnLater;

	public Button btnYes;

	public Button btnNo;

	public CanvasGroup popupCanvasGroup;

	#endregion

    #region Unity Functions

    virtual public void Awake ()
	{
		// The popup starts transparent and inactive, so the first Show fades up from zero.
		popupCanvasGroup.alpha = 0f;
		popupCanvasGroup.gameObject.SetActive (false);
	}

    #endregion

    #region Methods

    private void addButtonListeners ()
    {
        btnLater.onClick.AddListener(OnClickedLater);
        btnYes.onClick.AddListener(OnClickedYes);
        btnNo.onClick.AddListener(OnClickedNo);
    }

    private void removeButtonListener()
    {
        btnLater.onClick.RemoveListener(OnClickedLater);
        btnYes.onClick.RemoveListener(OnClickedYes);
        btnNo.onClick.RemoveListener(OnClickedNo);
    }

    virtual public void Show ()
	{
        popupCanvasGroup.alpha = 0f;
        popupCanvasGroup.gameObject.SetActive(true);

        // Listeners are added only once the popup is fully visible.
        popupCanvasGroup.DOFade (1f, 1f).OnComplete (() =>
        {
            addButtonListeners ();
        });
	}

	virtual public void Hide ()
	{
		// Alpha is reset to 1 so the fade-out always starts from fully visible.
		popupCanvasGroup.alpha = 1f;
		popupCanvasGroup.DOFade (0f, 1f).OnComplete (() =>
		{
			popupCanvasGroup.gameObject.SetActive (false);
            // Listeners are detached only after the popup is inactive.
            removeButtonListener ();
		});
	}

	/// <summary>
	/// Overrides call this to hide, then add their own action.
	/// </summary>
	virtual protected void OnClickedYes ()
	{
		Hide ();
	}

	virtual protected void OnClickedNo ()
	{
		Hide ();
	}

	virtual protected void OnClickedLater ()
	{
		Hide ();
	}

    #endregion
}
