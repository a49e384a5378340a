/*
 * Abstract node base that stores the layer stack and event dispatcher handed to it and keeps an
 * IsInteractive flag, changed only by EnableInteraction and DisableInteraction;
 * FlowLayer.LateUpdate toggles it through IInteractive whenever layer or node interactivity
 * changes.
 */
using UnityEngine;
using Fenralor.Utils.Nodes;

namespace Fenralor.Utils.Flow {
	/// <summary>
	/// An interactive state, holds the interactivity information.
	/// </summary>
	[Classification("FLOW")]
	public abstract class FlowInteractiveState : Node, ILayerStackInteractor, ICommunicant, IInteractive {

		public bool IsInteractive { get; private set; }

		protected IEventDispatcher communicationChannel;
		protected FlowLayerStack flowLayerStack;

		public virtual void RegisterFlowLayerStack(FlowLayerStack flowLayerStack) {
			this.flowLayerStack = flowLayerStack;
		}

		public virtual void RegisterCommunicationChannel(IEventDispatcher communicationChannel) {
			this.communicationChannel = communicationChannel;
		}

		public void EnableInteraction() {
			IsInteractive = true;
		}

		public void DisableInteraction() {
			IsInteractive = false;
		}
	}
}
