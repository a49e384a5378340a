/*
 * Link condition base that keeps the event dispatcher passed in, for subclasses to use.
 */
using Fenralor.Utils.Nodes;

namespace Fenralor.Utils.Flow {
	[Classification("All")]
	public abstract class FlowCondition : LinkCondition, ICommunicant {
		protected IEventDispatcher eventSystem;

		public virtual void RegisterCommunicationChannel(IEventDispatcher events) {
			eventSystem = events;
		}
	}
}
