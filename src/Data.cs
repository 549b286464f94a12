using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One item of a catalogue (head, shoe, hat, glass, ball, stadium or skill).
/// </summary>
[Serializable]
public class Data
{
    public Sprite Icon { get; set; }
    public string Name { get; set; }
    public int Price { get; set; }

    /// <summary>
    /// Pref key of the unlock state, given by the owning manager; an item without one (the empty
    /// "none" item) is never unlocked.
    /// </summary>
    [NonSerialized] public string saveKey;

    /// <summary>
    /// Saved at once when set; until then an item priced 0 (free at first run) is unlocked.
    /// </summary>
    public bool IsUnlocked
    {
        get { return !string.IsNullOrEmpty(saveKey) && ObscuredPrefs.GetBool(saveKey, Price == 0); }
        set
        {
            if (!string.IsNullOrEmpty(saveKey))
                ObscuredPrefs.SetBool(saveKey, value);
        }
    }
}

/// <summary>
/// The three faces a head shows: in play, while kicking, and on the result screens.
/// </summary>
[Serializable]
public class FaceEmotion
{
    public Sprite NormalEmotion { get; set; }
    public Sprite KickEmotion { get; set; }
    public Sprite WinEmotion { get; set; }
}

[Serializable]
public class HeadData : Data
{
    public Sprite Head { get; set; }
    public FaceEmotion Face { get; set; }
}

[Serializable]
public class ShoeData : Data
{
    public Sprite Shoe { get; set; }
    /// <summary>Prefab of the effect shown at the shoe; null when the shoe has none.</summary>
    public GameObject Effect { get; set; }
}

[Serializable]
public class HatData : Data
{
    public Sprite Hat { get; set; }
}

[Serializable]
public class GlassData : Data
{
    public Sprite Glass { get; set; }
}

[Serializable]
public class BallData : Data
{
    public Sprite Ball { get; set; }
}

[Serializable]
public class StadiumData : Data
{
    /// <summary>Prefab of the stadium, instantiated by GameController for a match.</summary>
    public GameObject Stadium { get; set; }
}

[Serializable]
public class SkillData : Data
{
    public Sprite Skill { get; set; }
}
