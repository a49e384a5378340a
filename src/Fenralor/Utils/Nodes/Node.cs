using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// A node of a canvas: a state of a node machine, left through its first valid link.
	/// </summary>
	[Serializable]
	public abstract class Node {
		[SerializeField]
		private List<Link> links = new List<Link>();

		public bool active { get; private set; }

		public IEnumerable<Link> Links { get { return links; } }

		/// <summary>
		/// Activates the node and the conditions of its links.
		/// </summary>
		public void Activate() {
			active = true;
			foreach (var condition in links.SelectMany(l => l.Conditions).ToList()) {
				condition.OnActivate();
			}
			OnNodeActivate();
		}

		/// <summary>
		/// Tells the node that it is about to be left.
		/// </summary>
		public void WillDeactivate() {
			OnWillDeactivate();
		}

		/// <summary>
		/// Deactivates the node and the conditions of its links; an inactive node only when forced.
		/// </summary>
		public void Deactivate(bool force) {
			if (!active && !force) {
				return;
			}
			active = false;
			foreach (var condition in links.SelectMany(l => l.Conditions).ToList()) {
				condition.OnDeactivate();
			}
			OnNodeDeactivate();
		}

		public Link GetFirstValidLink() {
			return links.FirstOrDefault(l => l.IsValid);
		}

		/// <summary>
		/// Gets the conditions of the links that take a communication channel.
		/// </summary>
		public IEnumerable<ICommunicant> EnumerateConditions() {
			return links.SelectMany(l => l.Conditions).OfType<ICommunicant>();
		}

		protected virtual void OnNodeActivate() { }

		protected virtual void OnWillDeactivate() { }

		protected virtual void OnNodeDeactivate() { }
	}
}
