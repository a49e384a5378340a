using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Plays sounds.
    /// </summary>
    public static class AudioPlayer
    {
        /// <summary>
        /// Plays the asset's clip once; nothing when there is no asset or clip.
        /// </summary>
        public static void Blast(AudioAsset asset)
        {
            if (asset == null || asset.Clip == null)
            {
                return;
            }
            AudioSource.PlayClipAtPoint(asset.Clip, Vector3.zero);
        }
    }
}
