/*
 * Relays Unity animation events by name to subscribers; the empty default delegate removes the
 * need for a null check.
 */
using UnityEngine;

namespace Game
{
    public class MecanimAnimationEvents : MonoBehaviour
    {
        public event System.Action<string> AnimationEvent = delegate { };

        public void OnAnimationEvent(string eventName)
        {
            AnimationEvent(eventName);
        }
    }
}
