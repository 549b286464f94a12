/*
 * Carries out skills. UseSkill picks caster and opponent from isMySkill, shows the casting effect
 * on the caster, then sends the skill by type to a character, a goal, the ball or the UI. Freezes
 * are undone by a coroutine after 5 seconds. Goal and scale skills pass their own duration of 10
 * to the target. A skill type not in the switch only shows the casting effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSkillManager : Singleton<CharacterSkillManager> {
	public CharacterControl player;
	public CharacterControl cpu;
	public List<GoalPos> goalHolder;
	public BallController ball;

	private static System.Action vo;

	public virtual void UseSkill(TypeSkill typeSkill, bool isMySkill) {
		CharacterControl myCharacter = null;
		CharacterControl oppsCharacter = null;
		if (isMySkill) {
			myCharacter = player;
			oppsCharacter = cpu;
		}
		else {
			myCharacter = cpu;
			oppsCharacter = player;
		}

		myCharacter.ActionEffectSkill(typeSkill);

		switch (typeSkill) {
			case TypeSkill.SkillShoot:

				myCharacter.ActionSkillShoot();
				break;
			case TypeSkill.SkillGoalSmall:
				ActionSkillGoalSmall(isMySkill);

				break;
			case TypeSkill.SkillGoalLarge:
				ActionSkillGoalLarge(isMySkill);

				break;
			case TypeSkill.SkillFreezeBall:
				ActionSkillFreezeBall();

				break;
			case TypeSkill.SkillFreezeOpps:
				ActionSkillFreezeOpps(oppsCharacter);

				break;
			case TypeSkill.SkillExtraTime:
				ActionSkillExtraTime();

				break;
			case TypeSkill.SkillGiantPlayer:
				ActionSkillGiantSkill(myCharacter);

				break;
			case TypeSkill.SkillMiniatureOpps:
				ActionSkillMiniatureSkill(oppsCharacter);

				break;

		}
	}

	/// <summary>
	/// Small goal acts on the caster's own goal; large goal acts on the opponent's.
	/// </summary>
	void ActionSkillGoalSmall(bool isMyCharacter) {
		GoalPos myGoal = GetGoal(isMyCharacter);
		myGoal.ActionGoalScale(0.5f, 0.42f, 10);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillSmallGoal);
	}

	void ActionSkillGoalLarge(bool isMyCharacter) {
		GoalPos oppsGoal = GetGoal(!isMyCharacter);
		oppsGoal.ActionGoalScale(2, 2.18f, 10);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillLargeGoal);
	}

	void ActionSkillFreezeBall() {
		BallController.s_Instance.ActionSkillFreezeBall(true);
		EndSkill(() => {
			BallController.s_Instance.ActionSkillFreezeBall(false);
		}, 5);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillFreezeBall);
	}

	void ActionSkillFreezeOpps(CharacterControl character) {
		character.ActionSkillFreezeCharacter(true);
		EndSkill(() => {
			character.ActionSkillFreezeCharacter(false);
		}, 5);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillFreezeOpps);
	}

	void ActionSkillExtraTime() {
		GamePlayUI.s_Instance.ActionEffectTime(10f);
	}

	void ActionSkillGiantSkill(CharacterControl character) {
		character.ActionSkillScale(2, 10);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_LargePlayer);
	}

	void ActionSkillMiniatureSkill(CharacterControl character) {
		character.ActionSkillScale(0.5f, 10);

		SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillSmallGoal);
	}

	/// <summary>
	/// Goals are picked relative to the player's field (index 0 when Left); since isMySkill is
	/// passed in, true gives the player's goal and false the cpu's, so the result is always the
	/// caster's goal; goalHolder needs at least two entries.
	/// </summary>
	GoalPos GetGoal(bool myCharacter) {
		GoalPos myGoal = null;
		GoalPos oppsGoal = null;
		if (player.property.field == EnumsManager.FieldPlay.Left) {
			myGoal = goalHolder[0];
			oppsGoal = goalHolder[1];
		}
		else {
			myGoal = goalHolder[1];
			oppsGoal = goalHolder[0];
		}

		if (myCharacter) return myGoal;
		else return oppsGoal;
	}

	/// <summary>
	/// Ends the skill.
	/// </summary>
	/// <param name="action">Action.</param>
	/// <param name="time">Time.</param>
	void EndSkill(System.Action action, float time) {
		StartCoroutine(IEEndSkill(action, time));
	}

	IEnumerator IEEndSkill(System.Action action, float time) {
		// Runs on this manager, so the revert only happens while it stays active; a null action is
		// skipped.
		yield return new WaitForSeconds(time);
		if (action != null) {
			action();
		}
	}
}
