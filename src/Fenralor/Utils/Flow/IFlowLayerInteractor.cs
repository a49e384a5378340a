using UnityEngine;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Flow
{
	/// <summary>
	/// An interface for flow layers interactors.
	/// </summary>
	public interface IFlowLayerInteractor
	{
		/// <summary>
		/// Registers a layer.
		/// </summary>
		/// <param name="flowLayer">Flow layer.</param>
		void RegisterFlowLayer (FlowLayer flowLayer);
	}
}
