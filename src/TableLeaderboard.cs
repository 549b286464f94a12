/*
 * Builds a leaderboard table's rows by cloning a row template as children of this object until the
 * list holds amount rows, using the first existing row as the template when there is one and
 * rowDefault otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;
using DG.Tweening;

public class TableLeaderboard : MonoBehaviour
{
    public List<ItemLeaderboard> listItemsLeadboard;
    public int amount;
    public ItemLeaderboard rowDefault;
    List<PlayFabUserData> m_Leaderboard;

    public void Init()
    {
        ItemLeaderboard rowToIns = rowDefault;
        int start = 0;
        if(listItemsLeadboard.Count > 0)
        {
            rowToIns = listItemsLeadboard[0];
            // Existing rows count toward amount: with 3 present and amount 10, 7 rows are added.
            start = listItemsLeadboard.Count;
        }

        for (int i = start; i < amount; i++)
        {
            ItemLeaderboard newRow = Instantiate(rowToIns, Vector3.zero, Quaternion.identity);
            newRow.transform.SetParent(this.transform);
            newRow.transform.localScale = rowToIns.transform.localScale;
            newRow.transform.localPosition = Vector3.zero;
            listItemsLeadboard.Add(newRow);
        }
    }
}
