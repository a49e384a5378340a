namespace Fenralor.Utils.Analytics
{
    /// <summary>
    /// Analytics service interface.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Sends the event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="parameters">Parameters.</param>
        void SendEvent(string eventName, System.Collections.Generic.Dictionary<string, System.IConvertible> parameters);
    }
}
