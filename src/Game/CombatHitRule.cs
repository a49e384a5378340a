/*
 * Rules that latch true when this entity receives a hit meeting a condition chosen by the
 * subclass. On activation the base clears the flag and subscribes to damage received, and on
 * deactivation it unsubscribes; the condition itself comes from the overrides. RegisterLocator
 * must run before activation.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;

namespace Game
{ 
    public abstract class CombatHitRule : Rule, ILocatorInteractor
    {
        protected bool valid;
        private CombatHandlingService combatHandlingService;

        protected CombatHitRule()
        {
            
        }
        
        public override bool Valid => valid;

        public void RegisterLocator(IServiceLocator locator)
        {
            combatHandlingService = locator.Get<CombatHandlingService>();
        }
        
        public override void OnActivate()
        {
            base.OnActivate();
            valid = false;
            combatHandlingService.DamageReceivedEvent += OnCombatHitEvent;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            combatHandlingService.DamageReceivedEvent -= OnCombatHitEvent;
        }

        protected virtual void OnCombatHitEvent(CombatInfo combatInfo)
        {
            
        }
    }
    
    public class CombatHitStunRule : CombatHitRule
    {
        public CombatHitStunRule()
        {
        }

        protected override void OnCombatHitEvent(CombatInfo combatInfo)
        {
            base.OnCombatHitEvent(combatInfo);
            // OR-ing keeps the flag latched: a stunning hit followed by a non-stunning one leaves
            // it true until the next activation.
            valid |= combatInfo.IsStunning();
        }
    }
    public class CombatHitInterruptRule : CombatHitRule
    { 
        public CombatHitInterruptRule()
        {
        }

        protected override void OnCombatHitEvent(CombatInfo combatInfo)
        {
            base.OnCombatHitEvent(combatInfo);
            // This latches the same way as the stun rule, but on interrupting hits.
            valid |= combatInfo.IsInterrupting();
        }
    }
}
