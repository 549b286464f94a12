/*
 * An empty DragonBones TextureData subtype for Unity, with only a public constructor.
 */
namespace DragonBones {
	public class UnityTextureData : TextureData {
		public UnityTextureData() {}
	}
}
