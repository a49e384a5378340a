using Fenralor.Utils;

namespace Fenralor.Utils
{
    /// <summary>
    /// A common interface for commands.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Runs the command.
        /// </summary>
        void Execute();

        /// <summary>
        /// Cancels this command.
        /// </summary>
        void Destroy();
    }

}
