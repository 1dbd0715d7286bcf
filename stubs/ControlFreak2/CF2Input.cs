// Stand-in for the Control Freak 2 touch-input package (ControlFreak2.CF2Input): the axes and keys that the
// host sets. SetAxis and PressKey are the host's own calls (example/ and tests/).
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static float GetAxis(string name)
        {
            return name != null && axes.TryGetValue(name, out float v) ? v : 0f;
        }

        // True in the frame the host pressed the key.
        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
        }
    }
}
