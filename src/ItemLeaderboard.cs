/*
 * View holder for one leaderboard row; LoadLeaderboard fills its fields, and ChangeColorText
 * recolors all four text fields at once.
 */
using UnityEngine.UI;
using UnityEngine;

public class ItemLeaderboard : MonoBehaviour
{
	public Text textOrder;
	public Image avatar;
	public Text textName;
	public Image medal;
	public Text totalScore;
	public Image backgroundColor;
	public Text winLose;
	public GameObject objLine;

	public bool isMyPlayer = false;

	public string playfabID = string.Empty;

	public void ChangeColorText(Color32 color)
	{
		textOrder.color = color;
		textName.color = color;
		totalScore.color = color;
		winLose.color = color;
	}
}
