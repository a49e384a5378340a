/*
 * A global event with no data, raised by the control button when the player defends.
 */
using Fenralor.Utils;

namespace Game
{
    public class PlayerDefendEvent : IEvent
    {
        
    }
}
