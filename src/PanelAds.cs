/*
 * While enabled, cycles the banner through the sprite list every 5 seconds and restarts from the
 * first sprite on each enable. After the last sprite it waits an extra 5 seconds before wrapping,
 * so the last sprite stays for 10 seconds. An empty list shows nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelAds : MonoBehaviour {

	public List<Sprite> listAdsBanner;
	public Image imageBanner;
	private float m_TimeShowBanner = 5;

	IEnumerator m_AutoChangeBanner;
	private void OnEnable() {
		if (m_AutoChangeBanner != null){
			StopCoroutine(m_AutoChangeBanner);
		}
		m_AutoChangeBanner = AutoChangeBanner();
		StartCoroutine(m_AutoChangeBanner);
	}
	IEnumerator AutoChangeBanner(){
		int i = 0;
		if (listAdsBanner != null){
			while (i < listAdsBanner.Count)
			{
				imageBanner.sprite = listAdsBanner[i];
				yield return new WaitForSeconds(m_TimeShowBanner);
				i++;
				if (i >= listAdsBanner.Count){
					i = 0;
					yield return new WaitForSeconds(m_TimeShowBanner);
				}

			}
		}
	}
}
