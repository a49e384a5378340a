// Stand-in for Unity's AudioSource: silent.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }
}
