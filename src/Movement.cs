/*
 * Moves a 2D character by writing its Rigidbody2D velocity from MoveSpeed and JumpForce set by
 * callers such as FsmCpu. Horizontal moves keep the current vertical velocity so gravity and jumps
 * carry on, and timed moves run as coroutines that reassert velocity every frame. Moving and
 * jumping first check characterControl's freeze flag and do nothing while it is set. Jump also
 * needs isCanJump and no border contact, and clears isCanJump, which this class never sets back to
 * true.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (Rigidbody2D))]
public class Movement : MonoBehaviour
{
    public bool reachBorder;
    
    public bool                 isCanJump = true;

    public Rigidbody2D          myRigidbody;
    public CharacterControl     characterControl;

    public float JumpForce
    {
        get;
        set;
    }

    public float MoveSpeed
    {
        get;
        set;
    }

    private void    Awake()
    {
        // Overwrites any inspector value; RequireComponent ensures the Rigidbody2D exists.
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    public void     MoveLeft()
    {
        myRigidbody.velocity = new Vector2(-MoveSpeed, myRigidbody.velocity.y);
    }

    public void     MoveRight()
    {
        myRigidbody.velocity = new Vector2(MoveSpeed, myRigidbody.velocity.y);
    }

    public void     Freeze()
    {
        myRigidbody.velocity = Vector2.zero;
    }

    public IEnumerator   CoMoveLeft(float moveTime)
    {
        float currentTime = 0;

        // Velocity is refreshed each frame until moveTime seconds of frame time have passed. For
        // example, 0.2 s at 60 fps is about 12 frames.
        while (currentTime < moveTime) {
            currentTime += Time.deltaTime;
            myRigidbody.velocity = new Vector2(-MoveSpeed, myRigidbody.velocity.y);
            yield return null;
        }
    }

    public void     DoCoroutineMove(int dir,float moveTime)
    {
        // While frozen, the request is dropped rather than delayed.
        if (characterControl.isProgressSkillFreeze) {
            return;
        }

        if (dir == (int)EnumsManager.MoveDirection.Left) {
            StartCoroutine(CoMoveLeft(moveTime));
        }
        else if (dir == (int)EnumsManager.MoveDirection.Right) {
            StartCoroutine(CoMoveRight(moveTime));
        }
        else {
            Debug.LogWarning("unidentify direction");
        }
    }

    public IEnumerator   CoMoveRight(float moveTime)
    {
        float currentTime = 0;

        while (currentTime < moveTime) {
            currentTime += Time.deltaTime;
            myRigidbody.velocity = new Vector2(MoveSpeed, myRigidbody.velocity.y);
            yield return null;
        }
    }

    public void     MoveToPosition(Vector2 target)
    {
        if (characterControl.isProgressSkillFreeze) {
            return;
        }
        // After normalizing, x speed stays near full MoveSpeed until the target is reached. For
        // example, a target 2 units right and 0.1 up gives almost +MoveSpeed. If the target equals
        // the current position, normalized is zero and x velocity becomes 0.
        float moveX = (target - myRigidbody.position).normalized.x * MoveSpeed;
        myRigidbody.velocity = new Vector2(moveX, myRigidbody.velocity.y);
    }

    public void     SetPosition(Vector3 target)
    {
        myRigidbody.position = target;
    }

    public void     PushOut(EnumsManager.FieldPlay field)
    {
        if (field == EnumsManager.FieldPlay.Left) {
            // An impulse of 3 pushes right for the Left field and left for any other field.
            myRigidbody.AddForce(new Vector3(3,0,0),ForceMode2D.Impulse);
        }
        else {
            myRigidbody.AddForce(new Vector3(-3, 0, 0), ForceMode2D.Impulse);
        }
    }

    public void     Pushout(EnumsManager.MoveDirection dir)
    {
        if (dir == EnumsManager.MoveDirection.Left) {
            // Unlike PushOut, this version pushes toward the given direction: left for Left, right
            // for anything else.
            myRigidbody.AddForce(new Vector3(-3, 0, 0), ForceMode2D.Impulse);
        }
        else {
            myRigidbody.AddForce(new Vector3(3, 0, 0), ForceMode2D.Impulse);
        }
    }

    public void Jump()
    {
        if (characterControl.isProgressSkillFreeze) {
            return;
        }

        if (isCanJump && !reachBorder) {
            // Replacing both axes means horizontal speed is zeroed at takeoff.
            myRigidbody.velocity = new Vector2(0,JumpForce);
            isCanJump = false;
            if (!characterControl.objEffectJump.activeSelf) {
                characterControl.objEffectJump.SetActive(true);
            }
        }
    }

    public void     ResetVelocity()
    {
        myRigidbody.velocity = new Vector2(0, 0);
    }

    public void     DecreaseVelocity()
    {
        // Forces a fall at JumpForce speed and also zeroes x velocity.
        myRigidbody.velocity = new Vector2(0, -JumpForce);
    }
}
