using ObserverFramework;
using UnityEngine;

/// <summary>
/// The player's character: each frame it acts on InputControl's flags (held arrows move, a held
/// jump jumps whenever it can, a kick press kicks once). It takes its side from GetPlayerField.
/// Nothing acts while frozen or outside live play.
/// </summary>
public class PlayerControl : CharacterControl
{
    public InputControl inputControl;

    private bool m_IsKickHeld;

    public override void Awake()
    {
        base.Awake();
        isPlayer = true;
        movement = GetComponent<Movement>();
        // Registered here because GameController posts the side from its Start.
        this.RegisterListener(EventID.GetPlayerField, GetFieldPlay);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (EventDispatcher.HasInstance()) {
            EventDispatcher.Instance.RemoveListener(EventID.GetPlayerField, GetFieldPlay);
        }
    }

    void Update()
    {
        if (inputControl == null) return;

        bool isKickPressed = inputControl.isPointerKickDown && !m_IsKickHeld;
        m_IsKickHeld = inputControl.isPointerKickDown;

        if (isProgressSkillFreeze) return;
        if (!IsInPlay()) {
            Stop();
            return;
        }

        if (inputControl.isPointerLeftDown) {
            MoveLeft();
        }
        else if (inputControl.isPointerRightDown) {
            MoveRight();
        }
        else {
            Stop();
        }
        if (charSkin.rootShoe != null && charSkin.shoe != null) {
            charSkin.RotateShoe(property.field, property.direction);
        }

        if (inputControl.isPointerJumpDown && movement.isCanJump) {
            Jump();
        }
        if (isKickPressed) {
            ShoeKick();
        }
    }

    bool IsInPlay()
    {
        GameController game = Singleton<GameController>.s_Instance;
        return game != null && game.gameState == GameState.Start && !game.isWaitNewSet;
    }

    /// <summary>
    /// Ends a run: drops the sideways speed once, keeping what falls or pushes after.
    /// </summary>
    void Stop()
    {
        if (property.direction == EnumsManager.MoveDirection.Stop) return;
        property.direction = EnumsManager.MoveDirection.Stop;
        movement.myRigidbody.velocity = new Vector2(0, movement.myRigidbody.velocity.y);
        if (charSkin.rootShoe != null) {
            charSkin.StopRotate();
        }
    }
}
