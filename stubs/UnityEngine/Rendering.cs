// Stand-in for UnityEngine's CanvasGroup, CanvasRenderer, Mesh, Material and UnityEngine.UI.VertexHelper (plain, no GPU).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Alpha and input switches for a UI subtree; the stand-in only keeps the values.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    /// <summary>Holds the geometry a Graphic last pushed.</summary>
    public class CanvasRenderer : Component
    {
        private Mesh m_Mesh;

        /// <summary>True when the renderer is culled; a culled graphic skips its rebuild.</summary>
        public bool cull { get; set; }

        public void SetMesh(Mesh mesh) { m_Mesh = mesh; }

        public void Clear() { m_Mesh = null; }
    }

    public class Material : Object
    {
        public Material() { }

        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }

        public Texture mainTexture { get; set; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            colors32 = new Color32[0];
            triangles = new int[0];
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Collects the vertices a Graphic generates, then fills a Mesh with them.</summary>
    public class VertexHelper : System.IDisposable
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();
        private readonly List<Color32> m_Colors = new List<Color32>();
        private readonly List<Vector2> m_Uvs = new List<Vector2>();
        private readonly List<int> m_Indices = new List<int>();

        public void Clear()
        {
            m_Positions.Clear();
            m_Colors.Clear();
            m_Uvs.Clear();
            m_Indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            m_Positions.Add(position);
            m_Colors.Add(color);
            m_Uvs.Add(uv0);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        public void FillMesh(Mesh mesh)
        {
            mesh.Clear();
            mesh.vertices = m_Positions.ToArray();
            mesh.colors32 = m_Colors.ToArray();
            mesh.uv = m_Uvs.ToArray();
            mesh.triangles = m_Indices.ToArray();
        }

        public void Dispose() { Clear(); }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Present so `using UnityEngine.Rendering;` resolves; nothing in the stand-in reads it.</summary>
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
