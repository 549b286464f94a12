using UnityEngine;

/// <summary>
/// One pose of an audience group: a sprite per layer (child) of the group.
/// </summary>
[System.Serializable]
public class AudienceSprite
{
    public Sprite[] layer;
}

/// <summary>
/// The poses one audience group switches between.
/// </summary>
[System.Serializable]
public class GroupsAudienceSprite
{
    public AudienceSprite[] audienceSprites;
}

/// <summary>
/// The stadium's audience art: poses per group (indexed by Audience.idGroup) and the tints one of
/// which colours the crowd in a match.
/// </summary>
public class AudienceData : TSingleton<AudienceData>
{
    public GroupsAudienceSprite[] GroupAudience;

    public Color[] AudienceColor;
}
