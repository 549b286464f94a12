/*
 * Button that opens this app's store page using a market URI built at Start.
 */
using UnityEngine;

public class LikeButton : BaseButton {
	private string m_Link;

	public override void Start() {
		base.Start();
		m_Link = "market://details?id=" + Application.identifier;
	}

	protected override void Action() {
		Application.OpenURL(m_Link);
	}

}
