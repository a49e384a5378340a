// Stand-in for Unity's AnimationState.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's AnimationState, this one has no time, speed or weight.
    /// </summary>
    public sealed class AnimationState
    {
        public string name;
        public bool enabled;
        public float normalizedTime;
        public WrapMode wrapMode;

        public AnimationClip clip { get; internal set; }
        public float length => clip == null ? 0f : clip.length;
    }
}
