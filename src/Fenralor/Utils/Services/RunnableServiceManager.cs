using System.Collections.Generic;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Keeps a set of runnable services running.
    /// </summary>
    public class RunnableServiceManager
    {
        private readonly HashSet<IRunnableService> running = new HashSet<IRunnableService>();

        /// <summary>
        /// Starts the services of the set not yet running and stops those no longer in it.
        /// </summary>
        public void UpdateServices(IEnumerable<IRunnableService> services)
        {
            throw new System.NotImplementedException();
        }
    }
}
