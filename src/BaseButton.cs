/*
 * Base class for UI buttons. On pointer click it plays the optional click sound and calls the
 * virtual Action that subclasses override. PlayAnim gives a squash tween on both axes that keeps
 * the sign of the starting scale, and it cannot restart until a tween completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class TabBackground {
	public Sprite stateOn, stateOff;
}

public class BaseButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler {
	[SerializeField]
	protected AudioClip m_SoundClick;

	protected bool m_FinishedAnim = true;
	protected int m_SignScaleX = 1;
	protected int m_SignScaleY = 1;
	protected float m_Duration = 0.1f;
	protected float m_TargetScale = 0.8f;
	protected int m_CountLoop = 2;

	public virtual void Start() {
		// Records the scale signs so mirrored buttons keep their flip while tweened.
		m_SignScaleX = transform.localScale.x > 0 ? 1 : -1;
		m_SignScaleY = transform.localScale.y > 0 ? 1 : -1;
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (m_SoundClick != null) {
			SoundManager.s_Instance.PlayOnShoot(m_SoundClick);
		}

		Action();
	}

	public void OnPointerDown(PointerEventData eventData) {
	}

	protected void PlayAnim() {
		if (m_FinishedAnim) {
			m_FinishedAnim = false;
			// From() animates from the target scale back to the current one; the independent
			// update lets it run while timeScale is 0, and either tween's completion re-enables
			// PlayAnim.
			transform.DOScaleX(m_SignScaleX * m_TargetScale, m_Duration).From().SetLoops(m_CountLoop).SetAutoKill(true).SetUpdate(isIndependentUpdate: true).OnComplete(() => {
				m_FinishedAnim = true;
			});

			transform.DOScaleY(m_SignScaleY * m_TargetScale, m_Duration).From().SetLoops(m_CountLoop).SetAutoKill(true).SetUpdate(isIndependentUpdate: true).OnComplete(() => {
				m_FinishedAnim = true;
			});

		}

	}

	/// <summary>
	/// Should override this function to set button
	/// </summary>
	protected virtual void Action() {

	}
}
