/*
 * Passes while the attack control's current input equals the configured attack input type; it
 * compares live on each read and does not latch.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;

namespace Game
{
    public class PlayerAttackModeRule : Rule, ILocatorInteractor
    {
        [Serializable] private AttackInput AttackInputType;
        private AttackControl attackControl;

        public PlayerAttackModeRule()
        {
        }

        public override bool Valid
        {
            get { return attackControl.Input == AttackInputType; }
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            attackControl = locator.Get<AttackControl>();
        }
    }
}
