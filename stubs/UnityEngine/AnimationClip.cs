// Stand-in for Unity's AnimationClip: a name and a length; no curves.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }
}
