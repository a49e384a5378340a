/*
 * Latches true when the special-attack service reports an attack starting after activation. The
 * handler is attached in RegisterLocator and detached in OnDeactivate, and OnActivate clears the
 * flag, discarding any start seen earlier.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;

namespace Game
{
    public class PlayerSpecialAttackStartedRule : Rule, ILocatorInteractor
    {
        private PlayerSpecialAttackService specialAttackService;
        protected bool valid;
       
        public override bool Valid => valid;
        
        public PlayerSpecialAttackStartedRule()
        {
        }
        
        public void RegisterLocator(IServiceLocator locator)
        {
            specialAttackService = locator.Get<PlayerSpecialAttackService>();
            specialAttackService.AttackStartedEvent += OnSpecialAttackStarted;
        }

        public override void OnActivate()
        {
            base.OnActivate();
            valid = false;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            specialAttackService.AttackStartedEvent -= OnSpecialAttackStarted;
        }

        private void OnSpecialAttackStarted()
        {
            valid = true;
        }
    }
}
