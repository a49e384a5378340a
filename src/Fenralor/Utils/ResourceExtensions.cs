using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Loading of resources by path.
    /// </summary>
    public static class ResourceExtensions
    {
        /// <summary>
        /// Loads the resource at the path (relative to a Resources folder), or null.
        /// </summary>
        public static T Load<T>(this string path) where T : Object
        {
            return Resources.Load<T>(path);
        }
    }
}
