/*
 * An abstract base with no members that groups the game's AI events under IEvent.
 */
using Fenralor.Utils;

namespace Game
{
    public abstract class AIEvent : IEvent
    {
    }
}
