// Stand-in for the UnityEngine attributes the game's scripts carry (plain markers).
using System;

namespace UnityEngine
{
    /// <summary>Serializes a non-public field (serialization defaults and Instantiate follow it).</summary>
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>AddComponent first adds the named components the object lacks.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] m_Types;
        public RequireComponent(Type type) { m_Types = new[] { type }; }
        public RequireComponent(Type type, Type type2) { m_Types = new[] { type, type2 }; }
    }
}

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
