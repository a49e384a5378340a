using Game;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Reports the character states (defending, attacking, ...) the entity enters and leaves.
    /// </summary>
    public class CharacterStateService : LocalService
    {
        public event System.Action<CharacterStateInfo.CharacterState> onStateEntered = delegate { };
        public event System.Action<CharacterStateInfo.CharacterState> onStateExited = delegate { };

        public void EnterState(CharacterStateInfo.CharacterState state)
        {
            this.onStateEntered(state);
        }

        public void ExitState(CharacterStateInfo.CharacterState state)
        {
            this.onStateExited(state);
        }
    }
}
