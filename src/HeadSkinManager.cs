/// <summary>
/// Head catalogue; adds nothing to SkinManagerBase&lt;HeadData&gt;.
/// </summary>
public class HeadSkinManager : SkinManagerBase<HeadData>
{
}
