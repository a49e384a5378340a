using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.Flow {
	public class FlowCanvas : NodeCanvas {
		public bool BlockInteraction { get { return blockInteraction; } }
		public bool Unique { get { return unique; } }

		[SerializeField]
		private FlowEventRemapper.Filter filter = new FlowEventRemapper.Filter();

		[TypeDropdown(typeof(IRunnableService))]
		[SerializeField]
		private string[] runnableServices = new string[0]; //Runnable services are initalize and started when a node instance is running

		[TypeDropdown(typeof(FlowAction))]
		[SerializeField]
		private string[] actions = new string[0]; //Layer actions do not exist between defferent nodes, they exist for the entire time the layer exists.

		[SerializeField]
		private bool blockInteraction = true;

		[SerializeField]
		private bool unique = true;

		protected FlowCanvas() { }

		public override bool SupportsInnerCanvas { get { return false; } }

		public FlowEventRemapper.Filter Filter { get { return filter; } }
		public string[] RunnableServices { get { return runnableServices; } }
		public string[] Actions { get { return actions; } }
	}
}
