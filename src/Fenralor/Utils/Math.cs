using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Vector helpers.
    /// </summary>
    public static class Math
    {
        /// <summary>
        /// Gets the vector with its height set to 0.
        /// </summary>
        public static Vector3 FlattenY(this Vector3 vector)
        {
            return new Vector3(vector.x, 0f, vector.z);
        }
    }
}
