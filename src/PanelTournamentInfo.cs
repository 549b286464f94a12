/*
 * Fills the prize texts from the tournament reward list.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTournamentInfo : UIController
{
    public Text[] textPrize;
    void Start()
    {
        SetPrize();
    }
    private void SetPrize()
    {
        // textPrize must have at least as many entries as rewardTournament.
        for (int i = 0; i < DataCommon.Instance.rewardTournament.Count; i++)
        {
            textPrize[i].text = DataCommon.Instance.rewardTournament[i].ToString();
        }
    }
}
