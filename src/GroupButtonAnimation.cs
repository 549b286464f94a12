/*
 * Each time the object is enabled, it plays a staggered pop-in: after 0.4 seconds each listed
 * object scales to one over 0.2 seconds, and the next starts as the previous finishes. With three
 * buttons the sequence ends at 1.0 second. Disabling zeroes every scale, so the next enable starts
 * from hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class GroupButtonAnimation : MonoBehaviour {

	public List<GameObject> listButton;
	float m_TimeDuration = 0.2f;
	float m_WaitFirstTime = 0.4f;
	IEnumerator m_AnimationListObject;
	/// <summary>
	/// Stops any earlier sequence first so two runs do not interleave.
	/// </summary>
	private void OnEnable() {
		if (m_AnimationListObject != null){
			StopCoroutine(m_AnimationListObject);
		}
		m_AnimationListObject = AnimationListObject();
		StartCoroutine(m_AnimationListObject);
	}

	private void OnDisable() {
		foreach (var item in listButton){
			item.transform.localScale = Vector3.zero;
		}
		
	}
	IEnumerator AnimationListObject(){
		yield return new WaitForSeconds(m_WaitFirstTime);
		for (int i = 0; i < listButton.Count; i++){
			listButton[i].transform.DOScale(Vector3.one,m_TimeDuration);
			yield return new WaitForSeconds(m_TimeDuration);
		}
	}
}
