/// <summary>
/// Looks up the skins of a character in DataCommon's catalogues. Index -1 is the player's own
/// choice; the result is null where there is none (no hat or glasses chosen, index out of range).
/// </summary>
public class SkinManager
{
    public HeadData GetHeadByIndex(int index)
    {
        return Get<HeadSkinManager, HeadData>(index);
    }

    public ShoeData GetShoeByIndex(int index)
    {
        return Get<ShoeSkinManager, ShoeData>(index);
    }

    public HatData GetHatByIndex(int index)
    {
        return Get<HatSkinManager, HatData>(index);
    }

    public GlassData GetGlassByIndex(int index)
    {
        return Get<GlassSkinManager, GlassData>(index);
    }

    static TData Get<TManager, TData>(int index) where TManager : SkinManagerBase<TData> where TData : Data, new()
    {
        TManager manager = Singleton<DataCommon>.s_Instance.GetSkinByType<TManager>();
        return manager.GetData(index == -1 ? manager.CurrentIndex : index);
    }
}
