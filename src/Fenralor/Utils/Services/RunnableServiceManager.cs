using System.Collections.Generic;
using System.Linq;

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
            var wanted = new HashSet<IRunnableService>(services);
            foreach (var service in this.running.Except(wanted).ToList())
            {
                this.running.Remove(service);
                service.Stop();
            }
            foreach (var service in wanted)
            {
                if (this.running.Add(service))
                {
                    service.Start();
                }
            }
        }
    }
}
