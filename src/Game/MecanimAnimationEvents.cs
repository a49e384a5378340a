using UnityEngine;

namespace Game
{
    /// <summary>
    /// Receives the animation events of an animated object (Unity calls them by method name) and raises them by name.
    /// </summary>
    public class MecanimAnimationEvents : MonoBehaviour
    {
        public event System.Action<string> AnimationEvent = delegate { };

        public void OnAnimationEvent(string eventName)
        {
            AnimationEvent(eventName);
        }
    }
}
