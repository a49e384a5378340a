using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// A sound to play: a clip and its volume.
    /// </summary>
    public class AudioAsset : ScriptableObject
    {
        [SerializeField] private AudioClip clip;
        [SerializeField] private float volume = 1f;

        public AudioClip Clip { get { return this.clip; } }
        public float Volume { get { return this.volume; } }
    }
}
