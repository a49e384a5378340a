using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// A sound to play.
    /// </summary>
    public class AudioAsset : ScriptableObject
    {
        [SerializeField] private AudioClip clip;

        public AudioClip Clip { get { return this.clip; } }
    }
}
