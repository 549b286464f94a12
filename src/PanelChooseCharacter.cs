/*
 * Character picker panel. Start wires each button to select its own index. Choosing a character
 * enables OK, moves the used marker to the chosen button, and records the choice in both the head
 * skin manager and GameConfig.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ButtonChooseCharacter{
	public Button btnTarget;
	public Image imgHead;
	public Image imgFace;
	public GameObject signalElementUsed;
}
public class PanelChooseCharacter : UIController {
	public ButtonChooseCharacter[] btnChooseChars;
	public Button btnOK;
	void Start() {
		for (int i = 0; i < btnChooseChars.Length; i++) {
			// Copies the loop variable so each listener captures its own index rather than the
			// loop's final value.
			int index = i;
			btnChooseChars[index].btnTarget.onClick.AddListener(() => {
				ChooseCharacter(index);
				Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.MenuTap);
			});
		}
	}
	void ChooseCharacter(int indexChar) {
		btnOK.interactable = true;
		// Clears every marker first, so exactly one button shows as used.
		for (int i = 0; i < btnChooseChars.Length; i++) {
			btnChooseChars[i].signalElementUsed.SetActive(false);
		}
		HeadSkinManager skinManager = Singleton<DataCommon>.s_Instance.GetSkinByType<HeadSkinManager>();
		skinManager.CurrentIndex = indexChar;
		btnChooseChars[indexChar].signalElementUsed.SetActive(true);
		GameConfig.SetDataElementSelected(ElementType.Character, indexChar);
		Singleton<SoundManager>.s_Instance.PlayOnShoot(SoundType.MenuTap);
	}
}
