namespace Fenralor.Utils.Flow
{
	/// <summary>
	/// The interface for layer requester.
	/// </summary>
	public interface ILayerRequester
	{
		/// <summary>
		/// Registers a flow layer stack.
		/// </summary>
		/// <param name="flowLayerStack">Flow layer stack.</param>
		void RegisterFlowLayerStack (FlowLayerStack flowLayerStack);
	}
}
