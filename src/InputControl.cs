/*
 * Turns arrow and A key presses into the same flags the on-screen buttons set, for PlayerControl
 * to read.
 */
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public PlayerControl playerControl;
    /// <summary>
    /// Each flag stays true from its down handler until its matching up handler.
    /// </summary>
    public bool isPointerLeftDown, isPointerRightDown, isPointerKickDown, isPointerJumpDown;

    private void Update()
    {
        KeyboardControl();
    }

    /// <summary>
    /// Left and right exclude each other: pressing one clears the other.
    /// </summary>
    public void HandlePointerLeftDown()
    {
        isPointerLeftDown = true;
        isPointerRightDown = false;
    }

    public void HandlePointerRightDown()
    {
        isPointerLeftDown = false;
        isPointerRightDown = true;
    }

    public void HandlePointerKickDown()
    {
        isPointerKickDown = true;
  
    }

    public void HandlePointerJumpDown()
    {
        isPointerJumpDown = true;
   
    }

    public void HandlePointerKickUp()
    {
        isPointerKickDown = false;
        
    }

    public void handlePointerJumpUp()
    {
        isPointerJumpDown = false;
    }

    public void HandlePointerLeftUp()
    {
        isPointerLeftDown = false;
    }

    public void HandlePointerRightUp()
    {
        isPointerRightDown = false;
    }

    public void KeyboardControl()
    {
        // The else-if gives left priority when both arrows go down in the same frame. Releases are
        // checked separately, so each one clears only its own flag.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            HandlePointerLeftDown();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            HandlePointerRightDown();
        }

        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            HandlePointerLeftUp();
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            HandlePointerRightUp();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            HandlePointerJumpDown();
        }
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            handlePointerJumpUp();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            HandlePointerKickDown();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            HandlePointerKickUp();
        }

       }

    public void ButtonKick()
    {
        // Kicks straight away through PlayerControl instead of setting isPointerKickDown.
        playerControl.ShoeKick();
    }
}
