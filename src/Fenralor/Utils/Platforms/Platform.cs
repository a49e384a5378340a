namespace Fenralor.Utils.Platforms
{
    /// <summary>
    /// Simple enum containing supported platforms.
    /// </summary>
    public enum Platform
    {
        /// <summary>
        /// There is no None member: iOS is 0, so an unset Platform reads as iOS.
        /// </summary>
        iOS,
        Android,
        AppleTV,
        Windows,
        Mac,
        Editor,
    }
}
