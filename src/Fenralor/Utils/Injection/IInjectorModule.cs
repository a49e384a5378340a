using UnityEngine;
using System;

namespace Fenralor.Utils.Injection
{
    /// <summary>
    /// An interface for injector modules.
    /// </summary>
    public interface IInjectorModule : IDisposable
    {
        /// <summary>
        /// Injects the specified object.
        /// </summary>
        /// <param name="o">The object to inject.</param>
        void Inject (object o);

        /// <summary>
        /// Removes the specified object.
        /// </summary>
        /// <param name="o">The object to remove.</param>
        void Remove (object o);
    }
}
