using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Flow {
	/// <summary>
	/// A state of a flow layer: runs an intro when entered and an outro when left, and requests
	/// runnable services (by type name, served by the GlobalServiceLocator) while it is active.
	/// </summary>
	public class FlowState : FlowInteractiveState, ITransitionable, IRunnableServiceRequester {
		[SerializeField]
		private string name;

		[SerializeField]
		private bool blockInteractivity;

		[TypeDropdown(typeof(IRunnableService))]
		[SerializeField]
		private string[] runnableServices = new string[0];

		public string Name { get { return string.IsNullOrEmpty(name) ? GetType().Name : name; } }

		/// <summary>
		/// Gets whether this state blocks interaction while it is active.
		/// </summary>
		public bool BlockInteractivity { get { return blockInteractivity; } }

		/// <summary>
		/// Gets the handle of the intro or outro now running, else null.
		/// </summary>
		public ITransitionHandle CurrentTransition { get; internal set; }

		/// <summary>
		/// Gets or sets the depth of the layer this state belongs to.
		/// </summary>
		public int Depth { get; set; }

		public IEnumerable<IRunnableService> RunnableServices {
			get {
				foreach (var s in runnableServices) {
					yield return GlobalServiceLocator.Instance.Get(s) as IRunnableService;
				}
			}
		}

		public virtual IEnumerator GetIntroRoutine(ITransitionHandle handle) {
			yield break;
		}

		public virtual IEnumerator GetOutroRoutine(ITransitionHandle handle) {
			yield break;
		}
	}
}
