/*
 * Declares an AIEvent subtype that adds no members of its own.
 */
namespace Game
{
    public class EngageEvent : AIEvent
    {
    }
}
