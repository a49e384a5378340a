/*
 * Latches true as soon as a global player special-attack event arrives after activation, with no
 * delay. The subscription is made once in RegisterLocator and removed in OnDeactivate. OnActivate
 * clears the flag, so events received before it are discarded.
 */
using System;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;
using UnityEngine;

namespace Game
{
    public class PlayerSpecialAttackRule : Rule, ILocatorInteractor
    {
        protected bool valid;
        private GlobalEvents globalEvents;
        
        public override bool Valid { get => valid; }

        public override void OnActivate()
        {
            base.OnActivate();
            valid = false;
        }
        
        public override void OnDeactivate()
        {
            base.OnDeactivate();
            globalEvents.Unsubscribe<PlayerSpecialAttackEvent>(OnPlayerSpecialAttack);
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            globalEvents = locator.Get<GlobalEvents>();
            globalEvents.Subscribe<PlayerSpecialAttackEvent>(OnPlayerSpecialAttack, false);
        }
        
        public void OnPlayerSpecialAttack(PlayerSpecialAttackEvent playerSpecialAttackEvent)
        {
            valid = true;
        }
    }
}
