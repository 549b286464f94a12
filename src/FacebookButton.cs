/*
 * Button whose click opens the URL set in m_UriFb.
 */
using UnityEngine;

public class FacebookButton : BaseButton {
	[SerializeField]
	private string m_UriFb;

	protected override void Action() {
		Application.OpenURL(m_UriFb);
	}

}
