/// <summary>
/// A skin catalogue of ShoeData, the one GetShoeByIndex reads.
/// </summary>
public class ShoeSkinManager : SkinManagerBase<ShoeData>
{
}
