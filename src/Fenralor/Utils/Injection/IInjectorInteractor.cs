using UnityEngine;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Injection
{
    /// <summary>
    /// An interface for injector interactors.
    /// </summary>
    public interface IInjectorInteractor
    {
        /// <summary>
        /// Registers an injector.
        /// </summary>
        /// <param name="activator">Injector.</param>
        void RegisterInjector (InterfaceInjector activator);
    }
}
