/*
 * Becomes valid once a timer, started by the first global heavy-attack event after activation, has
 * expired. It subscribes when the locator is registered and unsubscribes on deactivation;
 * activation only clears the flag.
 */
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;
using UnityEngine;

namespace Game
{
    public class PlayerHeavyAttackRule : Rule, ILocatorInteractor
    {
        protected bool valid;
        private Timer timer;
        private GlobalEvents globalEvents;
        
        [Serializable] private float timeOut = 3;

        public override bool Valid
        {
            get
            {
                // The flag is checked first, so the timer, null before any event, is read only
                // after it has been created.
                return valid && timer.expired;
            }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            valid = false;
        }
        
        public override void OnDeactivate()
        {
            base.OnDeactivate();
            globalEvents.Unsubscribe<PlayerHeavyAttackEvent>(OnPlayerHeavyAttack);
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            globalEvents = locator.Get<GlobalEvents>();
            globalEvents.Subscribe<PlayerHeavyAttackEvent>(OnPlayerHeavyAttack, false);
        }
        
        public void OnPlayerHeavyAttack(PlayerHeavyAttackEvent playerHeavyAttackEvent)
        {
            // Further heavy-attack events keep the original timer instead of restarting it.
            if(!valid)
                timer = new Timer(timeOut);
            
            valid = true;
            
        }
    }
}
