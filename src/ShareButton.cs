/*
 * Button that shares text made from the title, the product name and the tag, together with this
 * app's store page URL built at Start, through SocialConnector.
 */
using UnityEngine;

public class ShareButton : BaseButton {
	private string m_Url = string.Empty;
	private string m_TitleText = string.Empty;
	private string m_Tag = string.Empty;

	public override void Start() {
		base.Start();
		m_Url = "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	protected override void Action() {
		string shareText = m_TitleText + Application.productName + m_Tag;
		SocialConnector.SocialConnector.Share(shareText, m_Url);
	}
}
