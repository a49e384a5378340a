using System;
using System.Collections.Generic;
using Fenralor.Utils.Services;

namespace Fenralor.Utils
{
    /// <summary>
    /// The game-wide event channel. It remembers the last event of each type, which a new
    /// subscriber may ask to receive at once.
    /// </summary>
    public class GlobalEvents : EventDispatcher, IService
    {
        private readonly Dictionary<Type, object> lastEvents = new Dictionary<Type, object>();

        public GlobalEvents() : base("GlobalEvents")
        {
        }

        /// <summary>
        /// Subscribes the handler to events of type T; with replayLastEvent it is also invoked
        /// at once with the last such event sent before, if any.
        /// </summary>
        public void Subscribe<T>(Action<T> handler, bool replayLastEvent)
        {
            this.Subscribe(handler);
            object last;
            if (replayLastEvent && this.lastEvents.TryGetValue(typeof(T), out last))
            {
                handler((T)last);
            }
        }

        public override void Invoke(Type type, object eventObject)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                this.lastEvents[t] = eventObject;
            }
            base.Invoke(type, eventObject);
        }
    }
}
