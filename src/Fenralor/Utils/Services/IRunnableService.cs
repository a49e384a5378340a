namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Common interface for startable and stoppable services.
    /// </summary>
    public interface IRunnableService : IService
    {
        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        /// <value><c>true</c> if this instance is running; otherwise, <c>false</c>.</value>
        bool IsRunning { get; }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        void Start ();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop ();
    }

    /// <summary>
    /// Interface representing the requirement of runnable services.
    /// </summary>
    public interface IRunnableServiceRequester
    {
        /// <summary>
        /// Gets the runnable services.
        /// </summary>
        /// <value>The runnable services.</value>
        System.Collections.Generic.IEnumerable<IRunnableService> RunnableServices { get; }
    }
}
