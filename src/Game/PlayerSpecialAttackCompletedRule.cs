/*
 * Latches true when the special-attack service reports an attack ending after activation. It
 * subscribes in RegisterLocator and unsubscribes in OnDeactivate, while OnActivate only clears the
 * flag, so an end seen before activation is discarded.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;

namespace Game
{
    public class PlayerSpecialAttackCompletedRule : Rule, ILocatorInteractor
    {
        private PlayerSpecialAttackService specialAttackService;
        private bool isValid;
        public override bool Valid => isValid;
       
        public PlayerSpecialAttackCompletedRule()
        {
        }
        public void RegisterLocator(IServiceLocator locator)
        {
            specialAttackService = locator.Get<PlayerSpecialAttackService>();
            specialAttackService.AttackEndedEvent += OnSpecialAttackEnded;
        }

        public override void OnActivate()
        {
            base.OnActivate();
            isValid = false;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            specialAttackService.AttackEndedEvent -= OnSpecialAttackEnded;
        }

        private void OnSpecialAttackEnded()
        {
            isValid = true;
        }
    }
}
