// Stand-in for UnityEngine's Input (the Unity engine is not here): the keys that the host's
// player commands press. A key pressed between frames reads as down for the whole next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_Pressed.Add(key);
        }

        // Called by the host at the start of each frame.
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Down.UnionWith(s_Pressed);
            s_Pressed.Clear();
        }
    }
}
