/*
 * Fills the pre-match intro with both players' head and face sprites. The player's head goes into
 * the slot that matches the player's field side, and the CPU's head goes into the other slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

/// <summary>
/// One side of the intro: a head image and a face image filled together.
/// </summary>
[System.Serializable]
public class PlayerIntro
{ 
    public Image head;

    public Image face;

    public void SetData(Sprite _head, Sprite _face)
    {
        head.sprite = _head;
        face.sprite = _face;

    }
}

public class PanelIntro : UIController {

    public PlayerIntro[] playerIntro = new PlayerIntro[2];

    protected SkinManager skin = new SkinManager();

    IEnumerator Start()
    {
        // The data is read only after the first frame has finished rendering.
        yield return new WaitForEndOfFrame();

        FillData();
    }



    void FillData()
    {
        EnumsManager.FieldPlay field = Singleton<GameController>.s_Instance.playerField;

        // The player's own head is requested with index -1, and the opponent's with cpuHeadIndex.
        HeadData player = skin.GetHeadByIndex(-1);
        playerIntro[(int)field].SetData(player.Head, player.Face.NormalEmotion);

        HeadData enemy = skin.GetHeadByIndex(Singleton<GameController>.s_Instance.cpuHeadIndex);
        // 1 - field selects the other slot, which assumes the field value is 0 or 1.
        playerIntro[1 - (int)field].SetData(enemy.Head, enemy.Face.NormalEmotion);
        
    }

    /// <summary>
    /// Marks the game as started, posts the Start state and hides the intro.
    /// </summary>
    void DeactivePanelIntro()
    {
        Singleton<GameController>.s_Instance.isGameStart = true;
        this.PostEvent(EventID.ChangeGameState, GameState.Start);
        gameObject.SetActive(false);
    }
}
