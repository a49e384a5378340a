/*
 * Wraps an action with a lifetime: public Activate, Deactivate and Destroy forward to overridable
 * hooks, and subclasses call ActionCompleted to raise OnCompleted.
 */
using System;

namespace Fenralor.Utils.Flow {
	public abstract class FlowAction {

		public event System.Action OnCompleted = () => { };

		public void Destroy() {
			OnDestroy();
		}

		public void Activate() {
			OnActivate();
		}

		public void Deactivate() {
			OnDeactivate();
		}

		protected void ActionCompleted() {
			OnCompleted();
		}

		protected virtual void OnDestroy() { }
		protected virtual void OnActivate() { }
		protected virtual void OnDeactivate() { }
	}
}
