using System;


namespace Fenralor.Utils.Services
{
    /// <summary>
    /// https://auth0.com/blog/2014/07/15/service-locator-pattern-in-csharp/
    /// Purpose is to prevent hard inverted dependencies.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Gets the factory manager.
        /// </summary>
        T Get<T> () where T : IService;

        /// <summary>
        /// Gets the factory.
        /// </summary>
        IService Get (Type type);

        /// <summary>
        /// Gets the factory.
        /// </summary>
        IService Get (string typeString);

        /// <summary>
        /// Tries to serve a service of the typeof the instance given.
        /// </summary>
        bool TrySet (IService instance);

        /// <summary>
        /// Sets the factory.
        /// </summary>
        void SetFactory (Internal.IServiceFactory factory);

        /// <summary>
        /// Tries to remove.
        /// </summary>
        bool TryRemove (IService instance);

        /// <summary>
        /// Gets the currently active services.
        /// </summary>
        /// <value>The current services.</value>
        System.Collections.Generic.IEnumerable<IService> CurrentServices { get; }
    }
}
