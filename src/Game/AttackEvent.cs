/*
 * An AI event kind that carries no data of its own.
 */
namespace Game
{
    public class AttackEvent : AIEvent
    {
    }
}
