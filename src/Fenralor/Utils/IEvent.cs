namespace Fenralor.Utils
{
    /// <summary>
    /// Marker interface for events sent through an event dispatcher.
    /// </summary>
    public interface IEvent
    {
    }
}
