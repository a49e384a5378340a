/*
 * Pushes this action's target tag, range and angle settings into the shared player target-assist
 * provider whenever the action activates. RegisterLocator must run before OnActivate, because
 * activation calls straight into the provider it resolves. These values replace the provider's own
 * defaults.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Serialization;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;

namespace Fenralor.Utils.AI
{
    public class PlayerCombatTargeting : Action, ILocatorInteractor, IUpdatable
    {
        [Serializable] [ExposeTag] [DataTag("EntityTag")] private string targetTag;
        [Serializable] [ExposeTag] private float range_focal = 5f;
        [Serializable] [ExposeTag] private float range_peripheral = 1.5f;
        [Serializable] [ExposeTag] private float range_close = 1.0f;
        [Serializable] [ExposeTag] private float minDot = -1;

        private PlayerTargetAssistTargetProvider targetProvider;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.targetProvider = locator.Get<PlayerTargetAssistTargetProvider>();
        }

        public override void OnActivate()
        {
            base.OnActivate();
            this.targetProvider.ReconfigureRanges(targetTag, range_focal, range_peripheral, range_close, minDot);
        }

        public void Update()
        {
            
        }
    }
}
