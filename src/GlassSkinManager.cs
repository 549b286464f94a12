/// <summary>
/// Nothing is worn here until the player picks an item: CurrentIndex starts at -1 (none).
/// </summary>
public class GlassSkinManager : SkinManagerBase<GlassData>
{
    protected override int DefaultIndex { get { return -1; } }
}
