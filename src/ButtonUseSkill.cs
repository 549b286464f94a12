/*
 * A skill button that, when pressed outside the pause between sets, fires its assigned skill
 * through the skill manager and logs it to analytics. It then locks itself for a 30-second
 * cooldown, shown by a shadow overlay that drains before the button unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonUseSkill : MonoBehaviour {
	public Button thisButton;
	public Image iconSkill;
	public TypeSkill typeSkill;
	public Image shadow;

	public void SetSkill(Sprite _icon, TypeSkill _type) {
		iconSkill.sprite = _icon;
		typeSkill = _type;
	}
	public void	UseSkill() {
		if (!Singleton<GameController>.s_Instance.isWaitNewSet){
			Singleton<CharacterSkillManager>.s_Instance.UseSkill(typeSkill, true);
			Singleton<GoogleAnalyticsControl>.s_Instance.LogAnalyticString(AnalyticsType.UseSkill,typeSkill.ToString(),1);
			thisButton.interactable = false;
			StartCoroutine (CountDown ());
		}
	}

	IEnumerator CountDown(){
		shadow.gameObject.SetActive (true);
		float cooldownTime = 30;
		float currentTime = 0;
		shadow.fillAmount = 1;
		// The shadow fill is the fraction of cooldown left: at 15 of 30 seconds it is 1 - 15/30 =
		// 0.5. The shadow stays active afterwards with its fill near zero.
		while (currentTime < cooldownTime) {
			currentTime += Time.deltaTime;
			shadow.fillAmount = 1 - currentTime / cooldownTime;
			yield return new WaitForEndOfFrame ();
		}
		// The button may be destroyed during the cooldown, so Unity's null check guards the
		// unlock.
		if (thisButton != null) {
			thisButton.interactable = true;

		}
	}
}
