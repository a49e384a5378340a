/*
 * Declares an event type that carries no data beyond its type.
 */
using Fenralor.Utils;

namespace Fenralor.Utils.Movement
{
    public class NavMeshDestinationReachedEvent : IEvent
    {
        
    }
}
