using System.Collections.Generic;

namespace SLinq
{
    /// <summary>
    /// Small sequence helpers, for files that do not import System.Linq.
    /// </summary>
    public static class SEnumerable
    {
        /// <summary>
        /// Gets the first element of the sequence, or the default when it is empty.
        /// </summary>
        public static T FirstOrDefault<T>(this IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                return item;
            }
            return default(T);
        }
    }
}
