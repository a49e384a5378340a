using Fenralor.Utils.Services;

namespace Fenralor.Utils.Server
{
    /// <summary>
    /// The PingEngine callback delegate.
    /// </summary>
    public delegate void PingCompletedHandler(IPingServer instance, bool success, double serverTime);
    
    /// <summary>
    /// Interface exposed by the ping engine.
    /// </summary>
    public interface IPingServer : IService
    {
        /// <summary>
        /// Triggered every time there is a result from the engine.
        /// </summary>
        event PingCompletedHandler PingCompletedEvent;
        
        /// <summary>
        /// The engine is currently busy.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// The latest server time.
        /// </summary>
        double ServerTime { get; }

        /// <summary>
        /// The latest estimated server time.
        /// </summary>
        double TimeNow { get; }

        /// <summary>
        /// The latest network state
        /// </summary>
        bool HasConnection { get; }

        /// <summary>
        /// Start the pinging process.
        /// </summary>
        void Ping();
    }
}
