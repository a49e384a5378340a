using System;

namespace Fenralor.Utils
{
    /// <summary>
    /// A common interface for event dispatchers.
    /// </summary>
    public interface IEventDispatcher : IDisposable
    {
        /// <summary>
        /// Gets the name of this event dispatcher.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; }

        /// <summary>
        /// Subscribe an action to listen to all events.
        /// </summary>
        /// <param name="handler"></param>
        void SubscribeToAll(Action<object> handler);

        /// <summary>
        /// Subscribe a method to a specific event.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="handler"></param>
        void SubscribeToType(Type type, Action handler);

        /// <summary>
        /// Subscribe a method to a specific event.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler"></param>
        void Subscribe<T>(Action<T> handler);

        /// <summary>
        /// Unsubscribe an action that listens to all events from the event dispatcher.
        /// </summary>
        /// <param name="handler"></param>
        void UnsubscribeToAll(Action<object> handler);

        /// <summary>
        /// Unsubscribe a method from a certain event.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="handler"></param>
        void UnsubscribeToType(Type type, Action handler);

        /// <summary>
        /// Unsubscribe a method from a certain event.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="handler"></param>
        void Unsubscribe<T>(Action<T> handler);

        /// <summary>
        /// Invokes an event using the event object.
        /// </summary>
        /// <param name="eventObject"></param>
        /// <typeparam name="T">The type of the event object.</typeparam>
        void Invoke<T>(T eventObject);

        /// <summary>
        /// Invokes an event using the type and the event object.
        /// </summary>
        /// <param name="type">The type of the event object.</param>
        /// <param name="eventObject">The event object.</param>
        void Invoke(Type type, object eventObject);
    }
}
