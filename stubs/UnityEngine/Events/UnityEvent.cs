// Stand-in for Unity's UnityEvent: runtime listeners only (not copied by Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        [NonSerialized]
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }
}
