/*
 * Dispatches events to two lists: handlers keyed by a type, matched when that type is the event's
 * type or a base or interface of it, then handlers for every event. Each dispatch runs over copies
 * of the lists, so handlers may subscribe or unsubscribe during it; new ones wait for the next
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenralor.Utils
{
    /// <summary>
    /// Sends events to the handlers subscribed to their type (or a base type of it) and to those
    /// subscribed to all events. A handler may unsubscribe while it is being invoked.
    /// </summary>
    public class EventDispatcher : IEventDispatcher
    {
        /// <summary>
        /// Kept in subscription order, which is the call order; the same handler may appear more
        /// than once.
        /// </summary>
        private readonly List<KeyValuePair<Type, Delegate>> handlers = new List<KeyValuePair<Type, Delegate>>();
        private readonly List<Action<object>> allHandlers = new List<Action<object>>();

        public EventDispatcher(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public void SubscribeToAll(Action<object> handler)
        {
            this.allHandlers.Add(handler);
        }

        public void SubscribeToType(Type type, Action handler)
        {
            this.handlers.Add(new KeyValuePair<Type, Delegate>(type, handler));
        }

        public void Subscribe<T>(Action<T> handler)
        {
            this.handlers.Add(new KeyValuePair<Type, Delegate>(typeof(T), handler));
        }

        public void UnsubscribeToAll(Action<object> handler)
        {
            this.allHandlers.Remove(handler);
        }

        public void UnsubscribeToType(Type type, Action handler)
        {
            this.Remove(type, handler);
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            this.Remove(typeof(T), handler);
        }

        public void Invoke<T>(T eventObject)
        {
            // The runtime type is used, so a handler subscribed with IEvent gets an
            // EntityDeathEvent; only a null event falls back to T.
            this.Invoke(eventObject == null ? typeof(T) : eventObject.GetType(), eventObject);
        }

        public virtual void Invoke(Type type, object eventObject)
        {
            foreach (var pair in this.handlers.ToList())
            {
                // The Contains test skips a pair unsubscribed by an earlier handler in this same
                // dispatch.
                if (pair.Key.IsAssignableFrom(type) && this.handlers.Contains(pair))
                {
                    if (pair.Value is Action)
                    {
                        ((Action)pair.Value)();
                    }
                    else
                    {
                        // Typed handlers get the event object as their single argument.
                        pair.Value.DynamicInvoke(eventObject);
                    }
                }
            }
            foreach (var handler in this.allHandlers.ToList())
            {
                if (this.allHandlers.Contains(handler))
                {
                    handler(eventObject);
                }
            }
        }

        public void Dispose()
        {
            this.handlers.Clear();
            this.allHandlers.Clear();
        }

        private void Remove(Type type, Delegate handler)
        {
            // Only the first matching pair goes, so a handler subscribed twice needs two
            // unsubscribes.
            var index = this.handlers.FindIndex(pair => pair.Key == type && Equals(pair.Value, handler));
            if (index >= 0)
            {
                this.handlers.RemoveAt(index);
            }
        }
    }
}
