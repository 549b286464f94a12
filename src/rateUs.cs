using UnityEngine;
using UnityEngine.UI;

public class RateUs : PopupBase
{
	public int numberOfLevelPlayedToShowRateUs = 3;

	protected override void OnClickedYes()
	{
		base.OnClickedYes();

        #if UNITY_ANDROID
        Application.OpenURL(PopupBase.ANDROIDURL + Application.identifier);
#elif UNITY_IOS
        Application.OpenURL(PopupBase.IOSURL + CoreConstants.APP_ID_IOS);
#endif

		PlayerPrefs.SetInt ("NUMOFLEVELPLAYED", -10);
		PlayerPrefs.Save ();
	}

	protected override void OnClickedLater ()
	{
		PlayerPrefs.SetInt ("NUMOFLEVELPLAYED", -9);
		PlayerPrefs.Save ();
		Hide ();
	}

	protected override void OnClickedNo ()
	{
		PlayerPrefs.SetInt ("NUMOFLEVELPLAYED", -10);
		PlayerPrefs.Save ();
		Hide ();
	}

	public void CheckIfPromptRateDialogue()
	{
		int numOfLevelPlaye = PlayerPrefs.GetInt ("NUMOFLEVELPLAYED", 0);
		if (numOfLevelPlaye == -10)
			return;

		numOfLevelPlaye++;

		if (numOfLevelPlaye >= numberOfLevelPlayedToShowRateUs) {
			Show ();
		}
		else
		{
			PlayerPrefs.SetInt ("NUMOFLEVELPLAYED", numOfLevelPlaye);
		}


		PlayerPrefs.Save ();
	}

}
