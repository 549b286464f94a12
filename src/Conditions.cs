/*
 * Defines the predicates that the CPU state machine checks to choose transitions, each computing
 * ICondition.Check from live Transform positions of the ball, shoe, head and player. Some
 * conditions wrap others. Free play is false whenever its extra condition holds, and in FsmCpu
 * that condition is defense. Take-field needs free play plus bot level 2 or higher. Because
 * Transforms are read at call time, results reflect the frame in which they are checked.
 */
using UnityEngine;

public class ConditionDefense : ICondition
{
    public const float    DISTANCE_BALL_PLAYER = 1f;

    public Transform      ball;
    public Transform      player;

    public ConditionDefense(Transform ball, Transform player)
    {
        this.ball = ball;
        this.player = player;
    }

    bool ICondition.Check()
    {
        // Only horizontal distance counts. For example, a ball at x=3.5 and a player at x=2.7
        // differ by 0.8, within 1, so defense holds regardless of height.
        return Mathf.Abs(ball.position.x - player.position.x) <= DISTANCE_BALL_PLAYER;
    }
}

public class ConditionFreePlay : ICondition
{
    public const float    BORDER_LEFT = -9;
    public const float    BORDER_RIGHT = 9;

    public const float    MIDDLE = 0;

    public Transform      ball;
    public ICondition     extraFalseCondition;
    public EnumsManager.FieldPlay   cpuField;

    public ConditionFreePlay(Transform ball, ICondition extraFalseCondition, EnumsManager.FieldPlay cpuField)
    {
        this.ball = ball;
        this.extraFalseCondition = extraFalseCondition;
        this.cpuField = cpuField;
    }

    bool ICondition.Check()
    {
        if (ball == null) {
            Debug.LogWarning("can not find ball");
            return false;
        }

        // The extra condition vetoes free play. Otherwise, free play means the ball is right of
        // the middle for a Left-field CPU and left of it for any other field.
        if (extraFalseCondition.Check() == false) {
            if (cpuField == EnumsManager.FieldPlay.Left) {
                return ball.position.x > MIDDLE;
            }
            else {
                return ball.position.x < MIDDLE;
            }
        }
        return false;
    }

}


public class ConditionJump : ICondition
{
    private const float     CHECK_JUMP_RADIUS = 5.2f;

    public CharacterControl   player;
    public Transform     cpu;

    public Transform     ball;

    public Transform     head;
    public EnumsManager.FieldPlay    field;

    public ConditionJump(CharacterControl player, Transform cpu, Transform head, Transform ball, EnumsManager.FieldPlay field)
    {
        this.player = player;
        this.cpu = cpu;
        this.ball = ball;
        this.head = head;
        this.field = field;
    }

    bool ICondition.Check()
    {
        if (field == EnumsManager.FieldPlay.Left) {
            // Jump needs the ball within 5.2 units of the head, above y=0, and past the head in x
            // by the field's side. For Left, ball x must exceed head x + 0.2, so a head at 1.0 and
            // a ball at 1.1 do not qualify. For Right, ball x must be below head x + 0.2.
            return (Vector3.Distance(head.position, ball.position) <= CHECK_JUMP_RADIUS) && (ball.position.x > head.position.x + 0.2f && ball.position.y > 0);
        }
        else {
            return (Vector3.Distance(head.position, ball.position) <= CHECK_JUMP_RADIUS) && (ball.position.x < head.position.x + 0.2f && ball.position.y > 0);
        }
    }
}

public class ConditionKick : ICondition
{
    public const float DISTANCE_BALL_SHOE = 1f;

    public Transform ball;

    public Transform shoe;

    public ConditionKick(Transform ball, Transform shoe)
    {
        this.ball = ball;
        this.shoe = shoe;
    }

    public bool Check()
    {
        // Uses full 3D distance between ball and shoe, so height matters here, unlike in
        // ConditionDefense.
        return Vector3.Distance(ball.position, shoe.position) <= DISTANCE_BALL_SHOE;
    }
}

public class ConditionSkillSpecial : ICondition
{
    public FsmCpu fsmCPU;

    public ConditionSkillSpecial(FsmCpu fsmCharacter)
    {
        fsmCPU = fsmCharacter;
    }

    public bool Check()
    {
        // Reads the flag that FsmCpu raises on a repeating timer and StateSkillSpecial clears.
        return fsmCPU.isActiveSkill;
    }

}

public class ConditionTakeField : ICondition
{
    private const float     DISTANCE_BALL_PLAYER = 3f;

    public Transform        player;
    public Transform        ball;
    public int              botLevel;
    public ICondition       freePlayCondition;

    public ConditionTakeField(Transform player, Transform ball, int botlevel, ICondition freeplayCondition)
    {
        this.player = player;
        this.ball = ball;
        botLevel = botlevel;
        freePlayCondition = freeplayCondition;
    }

    public bool Check()
    {
        // Bot levels 0 and 1 never take the field.
        if (botLevel < 2) {
            return false;
        }

        // Requires the ball to be more than 3 units from the player Transform passed in and free
        // play to hold at the same time.
        if ((Vector3.Distance(player.position, ball.position) > DISTANCE_BALL_PLAYER) && freePlayCondition.Check()) {
            return true;
        }
        return false;
    }
}
