using UnityEngine;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Services
{
	/// <summary>
	/// An interface for service locator interactors.
	/// </summary>
	public interface ILocatorInteractor
	{
		/// <summary>
		/// Registers a service locator.
		/// </summary>
		/// <param name="locator">Locator.</param>
		void RegisterLocator (IServiceLocator locator);
	}
}
