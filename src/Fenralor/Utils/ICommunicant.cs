using Fenralor.Utils;

namespace Fenralor.Utils
{
    /// <summary>
    /// A common interface for communicants.
    /// </summary>
    public interface ICommunicant
    {
        /// <summary>
        /// Registers a communication channel.
        /// </summary>
        /// <param name="communicationChannel">Communication channel.</param>
        void RegisterCommunicationChannel (IEventDispatcher communicationChannel);
    }
}
