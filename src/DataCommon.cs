using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's shared data: avatars, start positions, tournament rewards, and the item
/// catalogues, which are its GameObject's skin manager components.
/// </summary>
public class DataCommon : Singleton<DataCommon>
{
    public Sprite[] listAvatar;
    /// <summary>Start position of a character, indexed by EnumsManager.FieldPlay.</summary>
    public Vector3[] characterPos;
    /// <summary>Coins for each stage of the tournament bracket.</summary>
    public List<int> rewardTournament;

    /// <summary>
    /// The skin manager of type T (HeadSkinManager, BallManager, ...), null if the scene has none.
    /// </summary>
    public T GetSkinByType<T>() where T : Component
    {
        return GetComponent<T>();
    }
}
