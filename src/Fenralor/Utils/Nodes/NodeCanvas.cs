using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// A canvas of nodes joined by links, with a start node and, where supported, inner canvases.
	/// </summary>
	public class NodeCanvas : ScriptableObject {
		[SerializeReference]
		private List<Node> nodes = new List<Node>();

		[SerializeReference]
		private Node startNode;

		[SerializeField]
		private List<NodeCanvas> innerCanvases = new List<NodeCanvas>();

		public virtual bool SupportsInnerCanvas { get { return true; } }

		public Node StartNode { get { return startNode; } }

		public IEnumerable<NodeCanvas> InnerCanvases { get { return innerCanvases; } }

		/// <summary>
		/// Adds a node; the first one added is the start node.
		/// </summary>
		public void AddNode(Node node) {
			nodes.Add(node);
			if (startNode == null) {
				startNode = node;
			}
		}

		public IEnumerable<Node> EnumerateNodes() {
			return nodes;
		}

		public IEnumerable<Node> EnumerateNodesRecursively() {
			return nodes.Concat(innerCanvases.SelectMany(c => c.EnumerateNodesRecursively()));
		}

		/// <summary>
		/// Deactivates every active node.
		/// </summary>
		public void Deactivate() {
			foreach (var node in EnumerateNodesRecursively()) {
				node.Deactivate(false);
			}
		}

		/// <summary>
		/// Makes a runtime copy of the canvas and of its inner canvases.
		/// </summary>
		internal NodeCanvas InstantiateTree() {
			var copy = Instantiate(this);
			copy.innerCanvases = innerCanvases.Select(c => c.InstantiateTree()).ToList();
			return copy;
		}
	}
}
