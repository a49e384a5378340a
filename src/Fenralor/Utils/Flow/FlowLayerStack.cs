using System.Collections.Generic;
using UnityEngine;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;
using System.Collections;
using System.Linq;

namespace Fenralor.Utils.Flow {
	/// <summary>
	/// Creates a FlowLayer for each FlowCanvas, pushes/pops them accordingly.
	/// </summary>
	public class FlowLayerStack : MonoBehaviour, IService {
		public bool HasInstances { get { return instances.Count > 0; } }

		public IEnumerable<FlowLayer> Instances { get { return instances; } }

		public FlowCanvas EditorBaseLayerPrefab { get { return baseLayer; } }

		[SerializeField]
		private FlowCanvas baseLayer;

		private List<FlowLayer> instances = new List<FlowLayer>();

		private CoroutineService coroutineService;

		[SerializeField]
		private bool createBackgroundCamera = true;
		[SerializeField]
		private Color backgroundColor = Color.black;

		protected void Start() {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// Set as service
			if (!GlobalServiceLocator.Instance.TrySet<FlowLayerStack>(this)) {
				Debug.Log(
					string.Format("<color=red>Oops! Already have one</color>")
				);
				return;
			}

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			//Create the background camera, if needed
			if (createBackgroundCamera) {
				var cameraGo = new GameObject("BackgroundCamera");
				var camera = cameraGo.AddComponent<Camera>();
				camera.clearFlags = CameraClearFlags.SolidColor;
				camera.backgroundColor = backgroundColor;
				camera.depth = -100;
				camera.cullingMask = 0;

				DontDestroyOnLoad(cameraGo);
			}

			DontDestroyOnLoad(gameObject);

			// Get coroutine service
			coroutineService = GlobalServiceLocator.Instance.Get<CoroutineService>();

			// Push first layer
			PushLayer(baseLayer);
		}

		/// <summary>
		/// Creates a FlowLayer from a FlowCanvas.
		/// </summary>
		/// <returns>The layer from canvas.</returns>
		private FlowLayer CreateFlowLayerFromCanvas(FlowCanvas fl) {
			if (fl == null) {
				Debug.LogError("[FlowLayerStack] 'fl' is null!");
				return null;
			}

			var gO = new GameObject(fl.name);
			gO.SetActive(false);

			//Add the flowlayer object component
			var flowLayer = gO.AddComponent<FlowLayer>();

			//Apply the flow canvas configurations to the instance.
			flowLayer.Configure(fl);

			gO.SetActive(true);

			DontDestroyOnLoad(gO);
			return flowLayer;
		}

		/// <summary>
		/// Can be used to access the first flow layer in the stack, without popping it.
		/// </summary>
		/// <returns>The peek.</returns>
		public FlowLayer Peek() {
			return instances.Count > 0 ? instances[instances.Count - 1] : null;
		}

		/// <summary>
		/// Removes a flow layer from the stack.
		/// </summary>
		public void RemoveLayer(FlowLayer layer) {
			var outroHandle = ITransitionableUtils.ExecuteOutro(layer, coroutineService);

			outroHandle.AllowedToSwitch += () => {
				//Properly remove the layer from the list of layers.
				instances.RemoveAt(instances.Count - 1);

				// Quit logic
				if (instances.Count == 0) Application.Quit();

				//Starts interactivity to next layers
				layer.Deactivate();
			};
			outroHandle.Ended += () => {
				//Shut down all node machines
				layer.nodesInstance.Deactivate();

				GameObject.Destroy(layer.gameObject);
			};
		}

		/// <summary>
		/// Push a new layer to the front of the layer stack.
		/// </summary>
		public FlowLayer PushLayer(FlowCanvas fl) {

			//Only push unique canvaces once.
			if (fl.Unique) {
				foreach (var l in Instances) {
					if (l.Canvas == fl) {
						return null;
					}
				}
			}

			FlowLayer flowLayer = CreateFlowLayerFromCanvas(fl);

			int layerDepth = (instances.Count + 1) * 10;
			flowLayer.InitializeFlow(layerDepth);
			flowLayer.RegisterFlowLayerStack(this);

			// Register the stack and layer
			foreach (Node node in flowLayer.nodesInstance.EnumerateNodesRecursively()) {
				if (node is ILayerStackInteractor) {
					(node as ILayerStackInteractor).RegisterFlowLayerStack(this);
				}

				if (node is IFlowLayerInteractor) {
					(node as IFlowLayerInteractor).RegisterFlowLayer(flowLayer);
				}
			}

			flowLayer.StartFlowLayer();
			ITransitionableUtils.ExecuteIntro(flowLayer, coroutineService);
			instances.Add(flowLayer);

			return flowLayer;
		}

		public IEnumerable<FlowLayer> InteractiveLayers{
			get{
				for (var i = instances.Count - 1; i >= 0; i--) {
					yield return instances[i];
					if (instances[i].Canvas.BlockInteraction) {
						yield break; //Dont return any more, since their interactivity is blocked.
					}
				}
			}
		}

		/// <summary>
		/// Returns true if this layer is allowed to interact.
		/// </summary>
		public bool CheckLayerInteractivity(FlowLayer layer) {
			var found = false;

			foreach (var l in instances) {
				if ((l == layer)) found = true;
				else if (found && (bool)l && l.Canvas.BlockInteraction) {
					return false;
				}
			}

			return true;
		}
	}
}
