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

        public CharacterStateInfo(CharacterState state)
        {
            State = state;
        }

        public CharacterState State { get; private set; }
    }
}
