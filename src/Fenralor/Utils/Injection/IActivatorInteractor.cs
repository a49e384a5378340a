using UnityEngine;
using System;
using Fenralor.Utils.Services;
using Fenralor.Utils.AI;

namespace Fenralor.Utils.Injection
{
    /// <summary>
    /// The activator interactor interface.
    /// </summary>
	public interface IActivatorInteractor
	{
        /// <summary>
        /// Registers the activator.
        /// </summary>
        /// <param name="activator">Activator.</param>
        void RegisterActivator (StateActivator activator);
	}
}
