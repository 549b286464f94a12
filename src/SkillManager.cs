/// <summary>
/// A skin catalogue of SkillData; SkinManagerBase supplies all its behaviour.
/// </summary>
public class SkillManager : SkinManagerBase<SkillData>
{
}
