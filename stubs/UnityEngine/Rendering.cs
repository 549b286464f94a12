// Stand-in for UnityEngine's CanvasGroup, CanvasRenderer, Mesh, Material and UnityEngine.UI.VertexHelper (plain, no GPU).
namespace UnityEngine
{
    /// <summary>Alpha and input switches for a UI subtree; the stand-in only keeps the values.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    /// <summary>Takes the geometry a graphic pushes and draws nothing.</summary>
    public class CanvasRenderer : Component
    {
        public bool cull { get; set; }

        public void SetMesh(Mesh mesh) { }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public sealed class Mesh : Object { }
}

namespace UnityEngine.UI
{
    /// <summary>Where a Graphic puts the vertices it generates; the stand-in keeps none.</summary>
    public class VertexHelper
    {
        public void Clear() { }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Present so `using UnityEngine.Rendering;` resolves; nothing in the stand-in reads it.</summary>
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
