using Fenralor.Utils.Services.Internal;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// A common interface for service factories.
    /// </summary>
    public interface IServiceFactory<out ServiceType> : IServiceFactory where ServiceType : IService
    {
        /// <summary>
        /// Construct the specified locator.
        /// </summary>
        /// <param name="serviceLocator">Locator.</param>
        ServiceType Construct (IServiceLocator serviceLocator);
    }
}
