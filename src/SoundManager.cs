using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's music on one AudioSource and the sound effects on another. Each SoundType
/// has a placeholder clip named after it.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource musicSource;
    public AudioSource effectSource;

    Dictionary<SoundType, AudioClip> m_Clips = new Dictionary<SoundType, AudioClip>();

    protected override void Awake()
    {
        base.Awake();
        if (musicSource == null)
            musicSource = gameObject.AddComponent<AudioSource>();
        if (effectSource == null)
            effectSource = gameObject.AddComponent<AudioSource>();

        foreach (SoundType type in Enum.GetValues(typeof(SoundType)))
            m_Clips[type] = AudioClip.Create(type.ToString(), 4410, 1, 44100, false);
    }

    /// <summary>Plays an effect once, over whatever else is playing.</summary>
    public void PlayOnShoot(SoundType type)
    {
        PlayOnShoot(m_Clips[type]);
    }

    public void PlayOnShoot(AudioClip clip)
    {
        if (clip != null)
            effectSource.PlayOneShot(clip);
    }

    /// <summary>Replaces the music with the clip of this type.</summary>
    public void PlaySound(SoundType type, bool loop)
    {
        musicSource.clip = m_Clips[type];
        musicSource.loop = loop;
        musicSource.Play();
    }

    /// <summary>Music on or off, saved as "StateMusic"; GameConfig.music follows it.</summary>
    public void SetMusicVolume(bool isOn)
    {
        GameConfig.music = isOn;
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("StateMusic", isOn);
        musicSource.volume = isOn ? 1f : 0f;
    }

    public void PauseMusic()
    {
        musicSource.Pause();
    }

    public void ResumeMusic()
    {
        musicSource.UnPause();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }
}
