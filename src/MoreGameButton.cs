/*
 * Button whose click opens the link set in m_AndroidLink on any platform.
 */
using UnityEngine;

public class MoreGameButton : BaseButton {
	[SerializeField] private string m_AndroidLink = string.Empty;
	private string m_IosLink = string.Empty;

	protected override void Action() {
		Application.OpenURL(m_AndroidLink);
	}

}
