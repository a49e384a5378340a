using Fenralor.Utils;

namespace Fenralor.Utils
{
    /// <summary>
    /// A fixed update.
    /// </summary>
    public interface IFixedUpdatable
    {
        /// <summary>
        /// Fixes the update.
        /// </summary>
        void FixedUpdate();
    }
}
