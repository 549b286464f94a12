/*
 * Shows a numeric countdown on a UI text. Each number pops from a larger scale back to the text's
 * current scale, with a tick sound per number and a start sound at zero. It then hides itself and
 * runs the caller's callback.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CountDown : MonoBehaviour 
{
	[SerializeField] Text m_Text;
	[SerializeField] AudioClip m_SoundCount;
	[SerializeField] AudioClip m_SoundStart;
	[SerializeField] float m_Duration = 0.3f;
	float m_TargetScale = 1.5f;
	public void CountTime(int number, System.Action OnCompleted)
	{
		gameObject.SetActive (true);
		SoundManager.s_Instance.PlayOnShoot (m_SoundCount);
		int count = number;
		m_Text.text = count.ToString ();
		// From() tweens from 1.5x down to the current scale, and SetUpdate(true) lets it run while
		// time is scaled. With number 3 the text reads 3, then 2, 1 and finally 0 as each of the
		// three loops completes.
		m_Text.transform.DOScale (m_TargetScale, m_Duration).From ().SetUpdate (true).SetAutoKill (true).SetLoops (number).OnStepComplete (() => {
			count--;

            if (count == 0)
            {
                SoundManager.s_Instance.PlayOnShoot(m_SoundStart);
            }
            else
            {
                SoundManager.s_Instance.PlayOnShoot(m_SoundCount);
            }

            m_Text.text = count.ToString ();
		}).OnComplete (() => {
			gameObject.SetActive (false);
			OnCompleted();
		});
	}
}
