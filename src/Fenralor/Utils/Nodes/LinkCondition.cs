using System;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// A condition of a link: the link may be followed while all its conditions are valid.
	/// Conditions are activated with the node they leave from, and deactivated with it.
	/// </summary>
	[Serializable]
	public abstract class LinkCondition {
		public abstract bool Valid { get; }

		public virtual void OnActivate() { }

		public virtual void OnDeactivate() { }
	}
}
