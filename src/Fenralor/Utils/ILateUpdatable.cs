using Fenralor.Utils;

namespace Fenralor.Utils
{
    /// <summary>
    /// A method to be called in late update.
    /// </summary>
    public interface ILateUpdatable
    {
        /// <summary>
        /// Called after all update calls have been made.
        /// </summary>
        void LateUpdate();
    }
}
