/*
 * Empty abstract base that marks the event types remapping filters may select.
 */
namespace Fenralor.Utils.Flow {
	public abstract class FlowEvent : IEvent {
	}
}
