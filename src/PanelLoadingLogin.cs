/*
 * Fills a loading bar from 0 to 1 over about four seconds while showing the percentage, and posts
 * LoadingDone with true once when the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;

public class PanelLoadingLogin : MonoBehaviour {

    public Slider sliderLoading;

    public Text textLoading;

    float m_TimeDelay = 4;

    int percentLoading;

    bool m_IsDone;

    // Use this for initialization
    void Start () {

        sliderLoading.value = 0;		
	}
	
	// Update is called once per frame
	void Update () {

        if (!m_IsDone)
        {
            // The check runs before the increment, so the event fires on the frame after the value
            // reaches 1; m_IsDone then stops all later updates.
            if (sliderLoading.value >= 1)
            {
                m_IsDone = true;
                this.PostEvent(EventID.LoadingDone, true);
            }

            sliderLoading.value += Time.deltaTime / m_TimeDelay;

            // The cast truncates, so 0.999 shows 99%.
            percentLoading = (int)(sliderLoading.value * 100);

            textLoading.text = string.Format("{0}%", percentLoading);
        }
    }
}
