using Fenralor.Utils;

namespace Fenralor.Utils
{
    /// <summary>
    /// A common interface for updatables.
    /// </summary>
    public interface IUpdatable
    {
        /// <summary>
        /// Method to be called around the main update.
        /// </summary>
        void Update();
    }
}
