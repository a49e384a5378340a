using UnityEngine;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Flow
{
	/// <summary>
	/// An interface for flow layer stacks interactors.
	/// </summary>
	public interface ILayerStackInteractor
	{
		/// <summary>
		/// Registers a flow layer stack.
		/// </summary>
		/// <param name="flowLayerStack">Flow layer stack.</param>
		void RegisterFlowLayerStack (FlowLayerStack flowLayerStack);
	}
}
