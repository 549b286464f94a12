// Stand-in for UnityEngine's Input and KeyCode: key states set by the host (plain, in-process).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> s_Changes = new List<KeyValuePair<KeyCode, bool>>();

        /// <summary>True only in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        /// <summary>True only in the frame the key went up.</summary>
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        /// <summary>Host entry: presses or releases a key, seen from the next frame on (a quick press and release both in it).</summary>
        public static void SetKey(KeyCode key, bool down) { s_Changes.Add(new KeyValuePair<KeyCode, bool>(key, down)); }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyValuePair<KeyCode, bool> c in s_Changes)
                if (c.Value ? s_Held.Add(c.Key) : s_Held.Remove(c.Key)) (c.Value ? s_Down : s_Up).Add(c.Key);
            s_Changes.Clear();
        }

        internal static void Reset() { s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Changes.Clear(); }
    }
}
