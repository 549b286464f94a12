// Stand-in for UnityEngine's Transform and RectTransform (plain: world position = parent's world position + local).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Place of an object and its children. A position adds up the parents' positions (their rotation and
    /// scale do not move it); rotations compose.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition, m_LocalScale = new Vector3(1f, 1f, 1f);
        internal Quaternion m_LocalRotation = Quaternion.identity;

        internal Transform() { }

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        /// <summary>The direct child with that name, or null.</summary>
        public Transform Find(string name) => m_Children.Find(c => c.m_GameObject.name == name);
        public void SetParent(Transform parent) => SetParent(parent, true);
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.m_Parent) if (t == this) return;
            if (parent == m_Parent) return;
            Vector3 p = position;
            Quaternion r = rotation;
            Detach();
            Attach(parent);
            // Only position and rotation are restored, while Unity's SetParent with
            // worldPositionStays also adjusts localScale to keep the world scale.
            if (worldPositionStays) { position = p; rotation = r; }
            Engine.RefreshTree(m_GameObject);
        }

        internal void Detach()
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else Engine.s_Roots.Remove(m_GameObject);
            m_Parent = null;
        }

        internal void Attach(Transform parent)
        {
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else if (!m_GameObject.m_IsAsset) Engine.s_Roots.Add(m_GameObject);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 position
        {
            // Unity applies each parent's full rotation and scale to find the world position, but
            // this stub only adds positions.
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
        }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value;
        }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            Quaternion r = rotation, v = r * new Quaternion(translation.x, translation.y, translation.z, 0f) * Inverse(r);
            position += new Vector3(v.x, v.y, v.z);
        }

        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        internal void CopyFrom(Transform t)
        {
            m_LocalPosition = t.m_LocalPosition;
            m_LocalRotation = t.m_LocalRotation;
            m_LocalScale = t.m_LocalScale;
        }
    }

    /// <summary>The transform of a UI object; anchoredPosition is the local position's x and y.</summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition as the pivot's offset from the anchors' reference
            // point, but this stub reads it straight from the local position.
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
    }
}
