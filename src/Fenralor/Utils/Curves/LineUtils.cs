namespace Fenralor.Utils.Curves
{
    /// <summary>
    /// Line helpers.
    /// </summary>
    public static class LineUtils
    {
        /// <summary>
        /// A line in space.
        /// </summary>
        public struct Line
        {
        }
    }
}
