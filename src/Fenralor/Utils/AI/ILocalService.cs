using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Interface containing methods to be implemented by additional local services.
    /// </summary>
    public interface ILocalService : IService
    {
        /// <summary>
        /// Called when the AI service starts, just after all services have been initialized. Will be called after all services have been intialized.
        /// </summary>
        void OnActivate();

        /// <summary>
        /// Called when the AI service is about to stop, just before all services to be deinitialized.
        /// </summary>
        void OnDeactivate();
    }
}
