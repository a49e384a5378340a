using UnityEngine;

namespace Fenralor.Utils.Platforms
{
    /// <summary>
    /// Tells the platform the game runs on.
    /// </summary>
    public static class PlatformIdentifier
    {
        private static Platform Current
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer: return Platform.iOS;
                    case RuntimePlatform.Android: return Platform.Android;
                    case RuntimePlatform.tvOS: return Platform.AppleTV;
                    case RuntimePlatform.WindowsPlayer: return Platform.Windows;
                    case RuntimePlatform.OSXPlayer: return Platform.Mac;
                    default: return Platform.Editor;
                }
            }
        }

        /// <summary>
        /// Determines whether the game runs on the platform.
        /// </summary>
        public static bool Is(Platform platform)
        {
            return Current == platform;
        }
    }
}
