/*
 * Freezes game time whenever the panel is enabled, and pauses the music when music is switched on.
 */
using UnityEngine;

public class PanelPause : UIController
{

    void OnEnable()
    {
        SetGameTimeScale();
    }

    public void SetGameTimeScale()
    {
        Time.timeScale = 0;

        if (GameConfig.music)
        {
            Singleton<SoundManager>.s_Instance.PauseMusic();
        }
    }
}
