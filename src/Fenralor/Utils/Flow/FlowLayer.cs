/*
 * Runs one layer of the flow as a node machine configured from a FlowCanvas. Configure must come
 * first, then InitializeFlow builds one event dispatcher per canvas in the tree and activates the
 * layer actions, RegisterFlowLayerStack links the stack and an event remapper, and StartFlowLayer
 * finally starts the base machine. Each node activation is pushed onto a history stack that Back
 * pops, and FlowState switches go through outro and intro transition handles rather than happening
 * at once. Every LateUpdate recomputes interactivity of active nodes and layer services from the
 * stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Flow {
	public class FlowLayer : NodesMachine, ILayerStackInteractor, ITransitionable {
		public event Action<FlowLayer> FlowLayerClosed = (a) => { };

		public string Name { get { return gameObject.name; } }
		/// <summary>
		/// Resolved on first access from the stored type names and cached as a list, so each
		/// service is looked up once; an unresolvable name throws at that first access.
		/// </summary>
		public IEnumerable<IRunnableService> RunnableServices {
			get {
				if (servicesCache == null) {
					servicesCache = EnumerateServices().ToList();
				}
				return servicesCache;
			}
		}
		/// <summary>
		/// Root of the dispatcher tree; only usable after InitializeFlow has built the tree.
		/// </summary>
		public IEventDispatcher RootCommunicationChannel { get { return dispatchers.Data; } }

		public int LayerDepth { get; private set; }

		public FlowCanvas Canvas { get { return (FlowCanvas)canvas; } }

		public bool IsInteractive { get; private set; }

		//The runnable services that are an instance of this layer.
		private IEnumerable<IRunnableService> servicesCache;

		/// <summary>
		/// History of activated nodes, newest on top; the entry below the top is the previous state
		/// used for intro transitions.
		/// </summary>
		private Stack<Node> nodeStack = new Stack<Node>();
		private HashSet<FlowAction> actionInstances = new HashSet<FlowAction>();

		private Tree<IEventDispatcher> dispatchers;

		private FlowLayerStack flowLayerStack;

		/// <summary>
		/// Stays null when no interactive layers existed at registration, so every use checks it.
		/// </summary>
		private FlowEventRemapper remapper;

		private RunnableServiceManager serviceManager;
		private CoroutineService coroutineService;

		#region Store Canvas Values
		private FlowEventRemapper.Filter filter;
		private string[] runnableServices;
		private string[] actions;
		#endregion

		#region Configuration
		/// <summary>
		/// Must run before InitializeFlow and RegisterFlowLayerStack, which read the stored
		/// actions, service names and filter.
		/// </summary>
		public void Configure(FlowCanvas canvas) {
			this.canvas = canvas;
			//Store all configurations so we can store them in the prefab (canvas), while we also
			//avoid having to type cast all the time.
			this.filter = canvas.Filter;
			this.runnableServices = canvas.RunnableServices;
			this.actions = canvas.Actions;
		}
		#endregion

		/// <summary>
		/// Create all instances of the various systems.
		/// </summary>
		public void InitializeFlow(int layerDepth = 0) {
			//Set members
			this.serviceManager = new RunnableServiceManager();
			this.coroutineService = GlobalServiceLocator.Instance.Get<CoroutineService>();
			// Set before the tree is built, because DispatchConvertor copies LayerDepth into each
			// FlowState.
			this.LayerDepth = layerDepth;

			//Init our dispatchers
			this.dispatchers = CanvasTree.ConvertToTree(DispatchConvertor);

			//Init our layer actions
			InitLayerActions();
		}

		/// <summary>
		/// Register a close event lisenter for this layer.
		/// </summary>
		public void RegisterForCloseEvent<T>(Action<T> handler) where T : IEvent {
			// Handlers are dropped when no remapper exists yet or none was created.
			if (remapper != null)
				remapper.RegisterForCloseEvent(handler);
		}

		#region Action Handling
		private void InitLayerActions() {
			actionInstances.Clear();
			foreach (var a in actions) {
				// A name whose type is not a FlowAction makes this cast throw.
				var instance = (FlowAction)Reflect.Instantiate(a);
				actionInstances.Add(instance);

				//Register communication channel
				if (instance is ICommunicant) {
					(instance as ICommunicant).RegisterCommunicationChannel(RootCommunicationChannel);
				}

				// The channel is registered before Activate, so the action can already use it in
				// OnActivate.
				instance.Activate();
			}
		}
		#endregion

		public void Jump(Node targetNode) {
			foreach (var activeNode in AllNodes) { // HACK: Deactivate all just to be sure
				if (activeNode.active) {
					activeNode.Deactivate(true);
				}
			}

			// Activate target
			targetNode.Activate();
			// Unlike Back, no outro runs here; the target still gets an intro if it is a
			// FlowState.
			OnNodeActivation(targetNode);
		}

		public void Back() {
			// Needs a current node and one to return to; with fewer than two entries nothing
			// happens.
			if (nodeStack.Count < 2) return;

			var currentNode = nodeStack.Pop();
			// The previous node is popped as well because OnNodeActivation pushes it again; e.g.
			// [A, B, C] becomes [A], then [A, B] once B is reactivated.
			var nextNode = nodeStack.Pop();

			// Only between two FlowStates does the switch wait: the next node activates when the
			// outro allows switching, and the current one is fully deactivated when the outro
			// ends.
			if (currentNode is FlowState && nextNode is FlowState) {
				var outroHandle = FlowStateTransitionableUtils.ExecuteOutro(
					currentNode as FlowState, coroutineService, nextNode as FlowState);

				outroHandle.AllowedToSwitch += () => {
					currentNode.WillDeactivate();
					nextNode.Activate();
					OnNodeActivation(nextNode);
				};

				outroHandle.Ended += () => {
					currentNode.Deactivate(true);
				};

			} else {
				currentNode.Deactivate(true);
				nextNode.Activate();
				OnNodeActivation(nextNode);
			}
		}

		public virtual void RegisterFlowLayerStack(FlowLayerStack flowLayerStack) {
			this.flowLayerStack = flowLayerStack;

			// This layer is not on the stack yet, so the destinations are the layers below, from
			// the top down to and including the first that blocks interaction.
			if (flowLayerStack.InteractiveLayers.Count() > 0) {
				IEventDispatcher[] dispatchers = flowLayerStack.InteractiveLayers.Select((l) => l.RootCommunicationChannel).ToArray();
				// Needs RootCommunicationChannel, so InitializeFlow must have run before this.
				this.remapper = new FlowEventRemapper(RootCommunicationChannel, dispatchers, filter);
			}

			foreach (var r in RunnableServices) {
				if (r is ILayerStackInteractor) {
					((ILayerStackInteractor)r).RegisterFlowLayerStack(flowLayerStack);
				}
			}
		}

		public IEnumerator GetIntroRoutine(ITransitionHandle handle) {
			var handles = new List<ITransitionHandle>();

			// Nodes already active when the layer appears get their intros here, and each is also
			// pushed onto the history stack; null handles are skipped.
			foreach (var node in AllNodes) {
				if (node.active) {
					var h = OnNodeActivation(node);
					if (h != null) {
						handles.Add(h);
					}
				}
			}

			return ITransitionableUtils.TransitionBundleRoutine(handle, handles);
		}

		public IEnumerator GetOutroRoutine(ITransitionHandle handle) {
			var handles = new List<ITransitionHandle>();

			foreach (var node in ActiveNodes) {

				var flowState = node as FlowState;
				if (flowState != null) {
					// A state already mid-transition contributes its running handle instead of
					// starting a second outro; non-FlowState nodes are left out.
					if(flowState.CurrentTransition != null) {
						handles.Add(flowState.CurrentTransition);
					}
					else {
						handles.Add(ITransitionableUtils.ExecuteOutro(node as ITransitionable, coroutineService));
					}
				}
			}

			return ITransitionableUtils.TransitionBundleRoutine(handle, handles);
		}

		/// <summary>
		/// Simply here to override the base class' method. We don't want it to call before the outro etc has fired.
		/// </summary>
		protected override void StartNodeMachine() { }

		/// <summary>
		/// Starts the flow layer
		/// </summary>
		public void StartFlowLayer() {
			// Runs the base start that the empty override above holds back; PushLayer calls this
			// only after every node has the stack and layer registered.
			base.StartNodeMachine();
		}

		/// <summary>
		/// Called when the stack removes this layer; forwards the last mappable event seen here to
		/// the layers below.
		/// </summary>
		public void Deactivate() {
			//Send event to next flowlayer, if it exists
			if (remapper != null)
				remapper.SendEvent();
		}

		/// <summary>
		/// The remapper is unsubscribed before FlowLayerClosed is raised with this layer.
		/// </summary>
		protected override void OnDestroy() {
			base.OnDestroy();

			if (remapper != null)
				remapper.Dispose();

			FlowLayerClosed(this);
		}

		#region Internal Node Flow
		private IEnumerable<IRunnableService> EnumerateServices() {
			foreach (var s in runnableServices) {
				// Empty entries and names that Type.GetType cannot resolve both throw.
				var type = string.IsNullOrEmpty(s) ? null : Type.GetType(s);
				if (type == null) {
					throw new ArgumentNullException(
						"Could not find type for type string: " + s + ", for flow state: "
					);
				}

				// Fetched from the global locator rather than created; the as-cast yields null for
				// a service that is not an IRunnableService.
				yield return GlobalServiceLocator.Instance.Get(type) as IRunnableService;
			}
		}

		/// <summary>
		/// Called when a node is activated.
		/// </summary>
		protected ITransitionHandle OnNodeActivation(Node n) {
			// Pushed first, so Skip(1) below finds the node that was active before n, or null.
			nodeStack.Push(n);

			ITransitionHandle h = null;
			if (n is FlowState) {
				h = FlowStateTransitionableUtils.ExecuteIntro(
					n as FlowState, coroutineService,
					nodeStack
						.Skip(1)
						.FirstOrDefault() as FlowState
				);
			}

			//Check if we should register any of our services
			if (n is IRunnableServiceRequester) {
				var req = n as IRunnableServiceRequester;
				// Each requested service gets the root dispatcher, stack and layer before the
				// manager receives it together with the layer services.
				foreach (var rs in req.RunnableServices ?? Enumerable.Empty<IRunnableService>()) {
					if (rs is ICommunicant)
						((ICommunicant)rs).RegisterCommunicationChannel(RootCommunicationChannel);

					if (rs is ILayerStackInteractor)
						((ILayerStackInteractor)rs).RegisterFlowLayerStack(flowLayerStack);

					if (rs is IFlowLayerInteractor)
						((IFlowLayerInteractor)rs).RegisterFlowLayer(this);
				}

				//Load in the nodes specific services
				if (req.RunnableServices != null)
					serviceManager.UpdateServices(req.RunnableServices.Concat(RunnableServices));
			}

			// Null for non-FlowState nodes.
			return h;
		}

		/// <summary>
		/// Update all nodes with their new interactivity state
		/// </summary>
		protected void LateUpdate() {
			// Nothing is updated until RegisterFlowLayerStack has set the stack.
			if (flowLayerStack == null) {
				return;
			}

			//Update all nodes with their new state
			bool isLayerInteractive = flowLayerStack.CheckLayerInteractivity(this);

			// Set / release node interactivity
			foreach (var activeNode in ActiveNodes) {
				if (activeNode is IInteractive) {
					//By default, we are allowed to interact with any node.
					var allowedNodeInteractivity = true;

					//Retrieve node-specific interactivity settings.
					if (activeNode is FlowState) {
						// A node ends up interactive only if the layer is and its FlowState does
						// not block; layer true with BlockInteractivity true gives false.
						allowedNodeInteractivity = !((FlowState)activeNode).BlockInteractivity;
					}

					//By default, we are allowed to interact with the node, assuming
					//the layer allows it. The node-specific settings can deviate this.
					bool isNodeInteractive = isLayerInteractive && allowedNodeInteractivity;

					// Enable and Disable are called only on a change, not every frame.
					if (isNodeInteractive != (activeNode as IInteractive).IsInteractive) {
						if (isNodeInteractive) {
							(activeNode as IInteractive).EnableInteraction();
						} else {
							(activeNode as IInteractive).DisableInteraction();
						}
					}
				}
			}

			// Set / release service interactivity
			foreach (var service in RunnableServices) {
				// Services follow the layer flag alone, with no per-service setting.
				if (service is IInteractive
					&& isLayerInteractive != (service as IInteractive).IsInteractive) {
					if (isLayerInteractive) {
						(service as IInteractive).EnableInteraction();
					} else {
						(service as IInteractive).DisableInteraction();
					}
				}
			}
		}

		protected override void NodeBecameInactive(Node n) {
			base.NodeBecameInactive(n);
		}

		/// <summary>
		/// Each active FlowState follows its first valid link; a state or FlowState destination
		/// already mid-transition is skipped this pass so no second transition starts. Toward a
		/// FlowState the switch waits on the outro as in Back, but ends with Deactivate(false);
		/// other destinations activate at once. Active nodes that are not FlowStates are not
		/// advanced here.
		/// </summary>
		protected override void PerformNodeActivation(IEnumerable<Node> currentActive) {
			foreach (var item in currentActive) {
				if (item is FlowState) {
					FlowState state = item as FlowState;
					if(state.CurrentTransition != null) {
						continue;
					}

					Link link = item.GetFirstValidLink();
					if (link != null) {
						if (link.Destination is FlowState) {

							if((link.Destination as FlowState).CurrentTransition != null){
								continue;
							}

							var outroHandle = FlowStateTransitionableUtils.ExecuteOutro(
								state, coroutineService, link.Destination as FlowState);

							outroHandle.AllowedToSwitch += () => {
								state.WillDeactivate();
								link.Activate();
								OnNodeActivation(link.Destination);
							};

							outroHandle.Ended += () => {
								state.Deactivate(false);
							};

						} else {
							link.Activate();
							OnNodeActivation(link.Destination);
						}
					}
				}
			}
		}

		#endregion

		#region Dont Use Plz :)
		/// <summary>
		/// Called once per canvas in the tree: its communicant nodes and all their link conditions
		/// share one named dispatcher, and its FlowStates take the layer depth.
		/// </summary>
		private IEventDispatcher DispatchConvertor(NodeCanvas nodeCanvas) {
			IEventDispatcher dispatcher = new EventDispatcher("dispatcher: " + nodeCanvas.name);
			foreach (var n in nodeCanvas.EnumerateNodes()) {
				var c = n as ICommunicant;

				if (c != null)
					c.RegisterCommunicationChannel(dispatcher);

				if (n is FlowState) {
					((FlowState)n).Depth = LayerDepth;
				}

				foreach (var lc in n.EnumerateConditions()) {
					lc.RegisterCommunicationChannel(dispatcher);
				}
			}

			return dispatcher;
		}
		#endregion
	}
}
