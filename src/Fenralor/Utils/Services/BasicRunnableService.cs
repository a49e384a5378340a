namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Base of runnable services: IsRunning follows the Start and Stop calls made through IRunnableService.
    /// </summary>
    public abstract class BasicRunnableService : IRunnableService
    {
        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public abstract void Stop();

        void IRunnableService.Start()
        {
            this.IsRunning = true;
            this.Start();
        }

        void IRunnableService.Stop()
        {
            this.IsRunning = false;
            this.Stop();
        }
    }
}
