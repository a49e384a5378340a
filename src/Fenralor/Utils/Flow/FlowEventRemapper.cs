using System;
using System.Collections.Generic;
using Fenralor.Utils;
using UnityEngine;

namespace Fenralor.Utils.Flow {

	/// <summary>
	/// Class for mapping events from one event dispatcher to another.
	/// </summary>
	public class FlowEventRemapper : IDisposable {
		/// <summary>
		/// Filter class for mapping different Types to Type variables.
		/// </summary>
		[Serializable]
		public class Filter : IFilter<Type>{

			/// <summary>
			/// Entry type for mapping a SerializedType to another SerializedType.
			/// </summary>
			[Serializable]
			public class FilterEntry {
				[TypeDropdown(typeof(FlowEvent))]
				public SerializedType from;

				[TypeDropdown(typeof(FlowEvent))]
				public SerializedType to;
			}

			[SerializeField]
			private List<FilterEntry> mapping;

			public Type Map(Type source) {
				foreach (var f in mapping) {
					if ((Type)f.from == source) {
						return f.to;
					}
				}
				return null;
			}

			public bool HasMapping(Type source) {
				foreach (var f in mapping) {
					if ((Type)f.from == source) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Interface for filter classes.
		/// </summary>
		public interface IFilter<T> where T : class {
			T Map(T source);
			bool HasMapping(T source);
		}

		public readonly IEventDispatcher SourceDispatcher;
		public readonly IEnumerable<IEventDispatcher> DestinationDispatchers;

		private IFilter<Type> filter;

		private object lastMappableEvent;

		private readonly Dictionary<Type, Action<object>> closeEventListeners = new Dictionary<Type, Action<object>>();

		public FlowEventRemapper(IEventDispatcher from, IEnumerable<IEventDispatcher> to, IFilter<Type> filter) {
			this.SourceDispatcher = from;
			this.DestinationDispatchers = to;
			this.filter = filter;

			SourceDispatcher.SubscribeToAll(ReceiveEvent);
		}

		/// <summary>
		/// Register a close event lisenter for this filter.
		/// </summary>
		public void RegisterForCloseEvent<T>(Action<T> handler) where T : IEvent {
			closeEventListeners.Add(typeof(T), (obj) => handler((T) obj));
		}

		/// <summary>
		/// Send the event defined by this filter.
		/// </summary>
		public void SendEvent() {
			if (lastMappableEvent != null) {
				var lastMappableEventType = lastMappableEvent.GetType();

				foreach (var l in closeEventListeners) {
					if (l.Key.IsAssignableFrom(lastMappableEventType)) {
						l.Value(lastMappableEvent);
					}
				}

				var mapped = filter.Map(lastMappableEventType);
				if (mapped != null) {
					foreach (var dp in DestinationDispatchers) {
						dp.Invoke(mapped, Reflect.Instantiate(mapped.ToString()));
					}
				}
			}
		}

		/// <summary>
		/// Kill this remapper.
		/// </summary>
		public void Dispose() {
			SourceDispatcher.UnsubscribeToAll(ReceiveEvent);
		}

		private void ReceiveEvent(object evt) {
			if (filter.HasMapping(evt.GetType())) {
				lastMappableEvent = evt;
			}
		}
	}
}
