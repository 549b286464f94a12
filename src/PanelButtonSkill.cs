/*
 * Inspector button handlers, each firing one fixed skill type through the character skill manager
 * with the same true flag ButtonUseSkill passes. Unlike ButtonUseSkill, these apply no cooldown,
 * no check for the pause between sets, and no analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelButtonSkill : MonoBehaviour {
    public void ButtonSkillShoot(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillShoot ,true);
	}
	public void ButtonSkillSmalGoal(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillGoalSmall ,true);
	}
	public void ButtonSkillLargeGoal(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillGoalLarge,true);
	}
	public void ButtonSkillFreezeBall(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillFreezeBall, true);
	}
	public void ButtonSkillFreezeCharacter(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillFreezeOpps, true);
	}
	public void ButtonSkillTimeExtra(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillExtraTime, true);
	}
	public void ButtonSkillGiant(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillGiantPlayer, true);
	}
	public void ButtonSkillMiniatureOpps(){
		Singleton <CharacterSkillManager>.s_Instance.UseSkill (TypeSkill.SkillMiniatureOpps, true);
	}
}
