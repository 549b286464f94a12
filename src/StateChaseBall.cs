/*
 * Implements the running state in which the CPU follows the ball horizontally. Each FixedUpdate,
 * while the game has started and no new set is pending, it aims at the ball's x plus a side offset
 * chosen by field and active skill. It then steers Movement toward that point, slows near the
 * target and picks a run animation by direction. Enable sets the speed only on a fresh entry.
 */
using FSMTemplate;
using UnityEngine;

public class StateChaseBall : State
{
    public CharacterControl    character;
    public Movement movement;
    public float speed;
    public Transform ball;
    public Transform cpu;
    public EnumsManager.FieldPlay field;

    /// <summary>
    /// Offsets are indexed by (int)field, so the field value must be 0 or 1; a field value of 0
    /// aims 0.75 left of the ball. Miniature uses a tighter offset and Grant a wider one, and
    /// Miniature wins if both are active.
    /// </summary>
    public float[] extraPosX = new float[2] { -0.75f, 0.75f };
    public float[] extraPosXOnSkillMiniature = new float[2] { -0.1f, 0.1f };
    public float[] extraPosXOnSkillGrant = new float[2] { -1.3f, 1.3f };

    public StateChaseBall(StateType _type) : base(_type)
    {
    }

    public StateChaseBall(System.Collections.Generic.List<Transition> transitions, StateType _type) : base(transitions, _type)
    {
    }

    public StateChaseBall(Transition transition, StateType _type) : base(transition, _type)
    {
    }

    public override void Enable()
    {
        // Only resets speed on a fresh entry (from Disable); a running state ignores Enable.
        if (process != StateProcess.Disable) return;

        movement.MoveSpeed = speed;
        process = StateProcess.Running;
    }

    public override void RunFixedUpdate()
    {
        if (process != StateProcess.Running) return;
        if (Singleton<GameController>.s_Instance.gameState != GameState.Start) return;
        if (type != StateType.FixedUpdate) return;
        
        if (Singleton<GameController>.s_Instance.isWaitNewSet) {
            return;
        }
        
        Vector3 posTarget = new Vector3(ball.position.x + extraPosX[(int)field], cpu.position.y, cpu.position.z);

        if (character.isProgressSkillMiniature) {
            posTarget = new Vector3(ball.position.x + extraPosXOnSkillMiniature[(int)field], cpu.position.y, cpu.position.z);
        }
        else if (character.isProgressSkillGrant) {
            posTarget = new Vector3(ball.position.x + extraPosXOnSkillGrant[(int)field], cpu.position.y, cpu.position.z);
        }

        movement.MoveToPosition(posTarget);

        // Within 0.3 units, speed drops to 1.2 so the CPU creeps rather than overshooting; farther
        // away, the state's speed is restored. Because this follows MoveToPosition, the new speed
        // applies from the next FixedUpdate.
        if (Vector3.Distance(cpu.position, posTarget) <= 0.3f) {
            movement.MoveSpeed = 1.2f;
        }
        else {
            movement.MoveSpeed = speed;
        }

        // The animation is left unchanged when the target x exactly matches the character's x.
        if (posTarget.x > movement.transform.position.x) {
            movement.characterControl.RunAnimMove(TypeAnimCharacter.RunUp, TypeAnimCharacter.RunDown);
        }
        else if (posTarget.x < movement.transform.position.x) {
            movement.characterControl.RunAnimMove(TypeAnimCharacter.RunDown, TypeAnimCharacter.RunUp);
        }
    }

    public override void Disable()
    {
        process = StateProcess.Disable;
    }
}
