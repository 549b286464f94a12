/*
 * Shows the signed-in player's name and avatar whenever the shop opens. When no player is loaded,
 * both are left as they were.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelShop : UIController
{

    #region VARIABLES
    [Header("Name And Avatar")]
    public Image userAvatar;

    public Text userName;
    #endregion

    #region OVERRIDE
    private void OnEnable()
    {
        GetDataUser();
    }
    #endregion

    #region REQUIRE FUNCTOINS
    void GetDataUser()
    {
        PlayFabUserData player = Singleton<PlayFabController>.s_Instance.currentPlayer;

        if (player != null)
        {
            userName.text = player.userName;
            // idAvatar indexes listAvatar directly, so it must be a valid index.
            userAvatar.sprite = Singleton<DataCommon>.s_Instance.listAvatar[player.userPublisherData.idAvatar];
        }
    }
    #endregion
}
