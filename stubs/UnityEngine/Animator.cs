// Stand-in for Unity's Animator: parameters only; no state machine runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized]
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => values[name] = value ? 1f : 0f;
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? v : 0f;
    }
}
