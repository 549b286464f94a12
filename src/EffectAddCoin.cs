/*
 * AnimationCoin shows the object and runs a single CountCoin coroutine, which writes a rounded
 * share of the total each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the coins won up from zero on its text ("+0" to "+150") over duration seconds.
/// </summary>
public class EffectAddCoin : MonoBehaviour
{
    public Text textCoin;

    public float duration = 1f;

    IEnumerator m_CoroutineCount;

    public void AnimationCoin(int coin)
    {
        // A new call stops the count still running so two coroutines never write the text.
        if (m_CoroutineCount != null)
        {
            StopCoroutine(m_CoroutineCount);
        }

        gameObject.SetActive(true);
        m_CoroutineCount = CountCoin(coin);
        StartCoroutine(m_CoroutineCount);
    }

    IEnumerator CountCoin(int coin)
    {
        float time = 0f;
        while (time < duration)
        {
            // With coin 150 and duration 1, time 0.5 shows "+75". The first frame shows "+0".
            textCoin.text = "+" + Mathf.RoundToInt(coin * time / duration);
            yield return null;
            time += Time.deltaTime;
        }
        // The loop stops short of duration, so the exact total is written here; a duration of 0 or
        // less shows it at once.
        textCoin.text = "+" + coin;
        m_CoroutineCount = null;
    }
}
