// Stand-in for DragonBones' TextureData: the base class of the game's UnityTextureData, holding nothing.
namespace DragonBones
{
    public abstract class TextureData
    {
    }
}
