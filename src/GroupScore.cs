/*
 * Shows the two players' scores as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupScore : MonoBehaviour
{
    public Text textScoreP0, textScoreP1;

    public void SetScore(int scoreP0, int scoreP1)
    {
        textScoreP0.text = scoreP0.ToString();
        textScoreP1.text = scoreP1.ToString();
    }
}
