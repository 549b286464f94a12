/*
 * Holds one bracket slot's view plus the serializable records that describe tournament players,
 * rounds and the CPU. A slot shows its avatar, score and an owner marker. SetInfoPlayerBase
 * colours the score by win or loss, and Reset hides the slot. PlayerData keeps one GroupPlayerData
 * per round, four in all, which PanelTournament indexes by round number and matches to slots.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ColorOfScore
{
    /// <summary>
    /// Score text colours for winning and losing slots.
    /// </summary>
    public Color32 winColor, loseColor;
}

public class PlayerBaseTournament : MonoBehaviour
{
    public CurrentRound roundType;
    /// <summary>
    /// Together with roundType, this matches the slot to a saved PlayerBaseData entry.
    /// </summary>
    public int indexData;
    public GameObject imageMyPlayer;
    public Image iconAvatar;
    public Text textScore;
    public ColorOfScore colorOfScore;
    public Image redLine;
    public bool isMyPlayer;

    public void SetInfoPlayerBase(bool _IsMyPlayer, int _idAvatar, bool _isWin, int _Score)
    {
        isMyPlayer = _IsMyPlayer;
        if (imageMyPlayer != null)
            imageMyPlayer.SetActive(_IsMyPlayer);
        if (iconAvatar != null)
            iconAvatar.sprite = DataCommon.Instance.listAvatar[_idAvatar];
        if (textScore != null)
        {
            textScore.text = _Score.ToString();
            if (_isWin)
            {
                textScore.color = colorOfScore.winColor;
                // The red line is turned on only for a win. Only Reset turns it off again.
                if (redLine != null)
                    redLine.gameObject.SetActive(true); ;
            }
            else
            {
                textScore.color = colorOfScore.loseColor;
            }
        }
    }

    public void Reset() //rollback 
    {
        if (imageMyPlayer != null)
            imageMyPlayer.SetActive(false);
        if (redLine != null)
            redLine.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}

[System.Serializable]
public class GroupPlayerData
{
    public PlayerBaseData[] playerData;

    public void InitPlayer(int amount)
    {
        // Each entry gets its position as its index, with an empty name and zeroed values.
        playerData = new PlayerBaseData[amount];
        for (int i = 0; i < amount; i++)
            playerData[i] = new PlayerBaseData(i, string.Empty, false, 0, 0);
    }

    public void Reset()
    {
        // Expects playerData to be filled, for example by InitPlayer or by deserialisation.
        foreach (PlayerBaseData o in playerData)
        {
            o.Reset();
        }
    }
}

[System.Serializable]
public class CPUData
{
    public int idAvatarCPU;
    public string nameCPU = string.Empty;
    public CPUData(int _avatar, string _name)
    {
        idAvatarCPU = _avatar;
        nameCPU = _name;
    }
}

[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// One group per tournament round, indexed by round number.
    /// </summary>
    public GroupPlayerData[] groupPlayersData = new GroupPlayerData[4];
    public PlayerData()
    {
        for (int i = 0; i < groupPlayersData.Length; i++)
        {
            groupPlayersData[i] = new GroupPlayerData();
        }
    }
}

[System.Serializable]
public class GroupPlayerPerRound
{
    /// <summary>
    /// Pairs a round's player slots with that round's score board.
    /// </summary>
    public PlayerBaseTournament[] listPlayer;
    public GameObject scoreBoard;

}
