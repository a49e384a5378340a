/*
 * Declares an empty class with no members and no base type, and nothing in this document refers to
 * it.
 */
namespace Game
{
    public class NewBehaviourScript
    {
    }
}
