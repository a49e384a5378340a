// Stand-in for Unity's Input: reads what the Host set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<object> next = new HashSet<object>(), now = new HashSet<object>();
        internal static int nextTouches, touchCount;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => now.Contains(key);
        public static bool GetMouseButtonUp(int button) => now.Contains(button);

        public static Touch[] touches => new Touch[touchCount];

        // Keys, mouse buttons and taps the Host gave before a step hold during that step only.
        internal static void Frame(bool begin)
        {
            now = begin ? next : new HashSet<object>();
            next = begin ? new HashSet<object>() : next;
            touchCount = begin ? nextTouches : 0;
            nextTouches = begin ? 0 : nextTouches;
        }
    }
}
