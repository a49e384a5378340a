// Stand-in for Unity's AudioClip: a length; no audio data.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
