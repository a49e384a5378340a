/*
 * Holds the nested enum of states that a character can be in.
 */
namespace Game
{
    public class CharacterStateInfo
    {
        public enum CharacterState
        {
            Idle,
            Defending,
            Attacking,
            Stunned,
        }
    }
}
