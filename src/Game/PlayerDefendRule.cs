/*
 * Becomes valid once a timer, started by the first player defend event after activation, has
 * expired.
 */
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;
using UnityEngine;

namespace Game
{
    public class PlayerDefendRule : Rule, ILocatorInteractor
    {
        protected bool valid;
        private Timer timer;
        private GlobalEvents globalEvents;
        
        [Serializable] private float timeOut = 3;

        public override bool Valid
        {
            get
            {
                // valid is checked first, so the timer, which stays null until an event arrives,
                // is never read before it exists.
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
            // The subscription is made in RegisterLocator, not OnActivate, so activation only
            // clears the flag.
            globalEvents.Unsubscribe<PlayerDefendEvent>(OnDefendEvent);
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            globalEvents = locator.Get<GlobalEvents>();
            globalEvents.Subscribe<PlayerDefendEvent>(OnDefendEvent, false);
        }
        
        public void OnDefendEvent(PlayerDefendEvent playerDefendEvent)
        {
            // Only the first event starts the timer; later defend events while valid do not
            // restart it.
            if(!valid)
                timer = new Timer(timeOut);
            valid = true;
        }
        
    }
}
