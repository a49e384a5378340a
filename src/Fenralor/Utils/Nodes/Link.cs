using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// A link from a node to its destination, valid when all its conditions are.
	/// </summary>
	[Serializable]
	public class Link {
		[SerializeReference]
		private Node destination;

		[SerializeReference]
		private List<LinkCondition> conditions = new List<LinkCondition>();

		public Node Destination { get { return destination; } }

		public IEnumerable<LinkCondition> Conditions { get { return conditions; } }

		public bool IsValid {
			get {
				foreach (var condition in conditions) {
					if (!condition.Valid) {
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Activates the destination.
		/// </summary>
		public void Activate() {
			destination.Activate();
		}
	}
}
