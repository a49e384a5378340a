using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenralor.Utils.Nodes {
	/// <summary>
	/// Runs a runtime copy of a node canvas: activates its start node, then each frame follows the
	/// first valid link of every active node.
	/// </summary>
	public class NodesMachine : MonoBehaviour {
		[SerializeField]
		protected NodeCanvas canvas;

		private NodeCanvas instance;
		private List<Node> lastActive = new List<Node>();

		/// <summary>
		/// Gets the runtime copy of the canvas.
		/// </summary>
		public NodeCanvas nodesInstance {
			get {
				if (instance == null && canvas != null) {
					instance = canvas.InstantiateTree();
				}
				return instance;
			}
		}

		public Tree<NodeCanvas> CanvasTree { get { return BuildTree(nodesInstance); } }

		public IEnumerable<Node> AllNodes {
			get { return nodesInstance == null ? Enumerable.Empty<Node>() : nodesInstance.EnumerateNodesRecursively(); }
		}

		public IEnumerable<Node> ActiveNodes { get { return AllNodes.Where(n => n.active).ToList(); } }

		protected virtual void Start() {
			StartNodeMachine();
		}

		/// <summary>
		/// Activates the start node.
		/// </summary>
		protected virtual void StartNodeMachine() {
			if (nodesInstance != null && nodesInstance.StartNode != null) {
				PrepareNode(nodesInstance.StartNode);
				nodesInstance.StartNode.Activate();
			}
		}

		protected virtual void Update() {
			foreach (var node in lastActive) {
				if (!node.active) {
					NodeBecameInactive(node);
				}
			}
			var current = ActiveNodes;
			PerformNodeActivation(current);
			lastActive = ActiveNodes.ToList();
		}

		protected virtual void OnDestroy() {
			if (instance != null) {
				instance.Deactivate();
			}
		}

		/// <summary>
		/// Called before the machine activates a node.
		/// </summary>
		protected virtual void PrepareNode(Node node) { }

		/// <summary>
		/// Called when a node that was active is no longer.
		/// </summary>
		protected virtual void NodeBecameInactive(Node n) { }

		/// <summary>
		/// Follows the first valid link of each active node.
		/// </summary>
		protected virtual void PerformNodeActivation(IEnumerable<Node> currentActive) {
			foreach (var node in currentActive) {
				if (!node.active) {
					continue;
				}
				var link = node.GetFirstValidLink();
				if (link != null) {
					node.WillDeactivate();
					node.Deactivate(false);
					PrepareNode(link.Destination);
					link.Activate();
				}
			}
		}

		private static Tree<NodeCanvas> BuildTree(NodeCanvas nodeCanvas) {
			var tree = new Tree<NodeCanvas>(nodeCanvas);
			foreach (var inner in nodeCanvas.InnerCanvases) {
				tree.Children.Add(BuildTree(inner));
			}
			return tree;
		}
	}
}
