/*
 * Declares an event type that carries no data beyond its type.
 */
using Fenralor.Utils;

namespace Game
{
    public class PlayerSpecialAttackEvent : IEvent
    {
        
    }
}
