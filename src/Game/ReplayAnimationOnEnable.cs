/*
 * Restarts a chosen animation clip from its beginning each time the object is enabled. If the
 * required Animation component does not yet have the clip, it is added first.
 */
using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(Animation))]
    public class ReplayAnimationOnEnable : MonoBehaviour
    {
        Animation anim;
        [SerializeField] AnimationClip clip;
        [SerializeField] WrapMode wrapMode = WrapMode.Once;
        /// <summary>
        /// Fetches the Animation component on first use and caches it, so OnEnable works without
        /// any earlier setup.
        /// </summary>
        Animation Anim
        {
            get
            {
                if (this.anim == null)
                {
                    this.anim = GetComponent<Animation>();
                }
                return this.anim;
            }
        }
        void OnEnable()
        {
            if (this.Anim.GetClip(this.clip.name) == null)
            {
                this.Anim.AddClip(this.clip, this.clip.name);
            }
            AnimationState animationState = this.Anim[this.clip.name];
            // Rewinding to time 0 and enabling the state makes the clip play again from the start,
            // using the configured wrap mode.
            animationState.normalizedTime = 0.0f;
            animationState.enabled = true;
            animationState.wrapMode = this.wrapMode;
        }
    }
}
