// Stand-in for Unity's AudioClip: no audio data.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
