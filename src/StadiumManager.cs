/// <summary>
/// Stadium catalogue whose prefs keys begin with StadiumManager, its type name.
/// </summary>
public class StadiumManager : SkinManagerBase<StadiumData>
{
}
