/*
 * Defines internal CPU states fired from the running states. Jump starts a 0.2 s move coroutine in
 * the direction named by its field, then jumps. Skill Special spends the CPU's skill flag on a
 * random skill from its level list through CharacterSkillManager.
 */
using FSMTemplate;
using UnityEngine;

public class StateJump : State
{
    public Movement movement;
    public EnumsManager.FieldPlay field;

    public StateJump(StateType _type) : base(_type)
    {
    }

    public override void Enable()
    {
        if (field == EnumsManager.FieldPlay.Left) {
            movement.DoCoroutineMove((int)EnumsManager.MoveDirection.Left, 0.2f);
        }
        else {
            movement.DoCoroutineMove((int)EnumsManager.MoveDirection.Right, 0.2f);
        }
        movement.Jump();
    }

    public override void Disable()
    {

    }
}

public class StateKick : State
{
    public CharacterControl character;

    public StateKick(StateType _type) : base(_type)
    {
    }

    public override void Enable()
    {
    }
}

public class StateSkillSpecial : State
{
    public FsmCpu fsmCPU;

    public StateSkillSpecial(StateType _type) : base(_type)
    {
    }

    public override void Enable()
    {
        if (fsmCPU.isActiveSkill) {
            Singleton<CharacterSkillManager>.s_Instance.UseSkill(fsmCPU.GetSkillRandom(), false);
            // Clearing the flag keeps ConditionSkillSpecial false until the next timer tick, so at
            // most one skill fires per interval.
            fsmCPU.isActiveSkill = false;
        }
    }
}
