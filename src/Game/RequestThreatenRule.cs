/*
 * On every read of Valid, asks the combat arbiter for an enemy carrying enemyTag for this entity,
 * and passes when one is returned.
 */
using Game;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Serialization;
using Fenralor.Utils.Services;
using UnityEngine;
using Serializable = UnityEngine.SerializeField;

namespace Game
{
    public class RequestThreatenRule : Rule, ILocatorInteractor
    {
        private CombatArbiterTargetProvider combatTarget;
        private Entity thisEntity;
        
        [ExposeTag]
        [Serializable]
        [DataTag("EntityTag")]
        private string enemyTag;
        
        private IServiceLocator locator;
        
        public override bool Valid
        {
            get
            {
                var target = locator.Get<CombatArbiter>().RequestTarget(thisEntity,enemyTag);
                
                // The result is written even when it is null, so a failed request also clears the
                // shared target provider's target.
                combatTarget.TargetEntity = target;
                
                return target != null;
            }
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
            thisEntity = locator.Get<Entity>();
            combatTarget = locator.Get<CombatArbiterTargetProvider>();
        }
    }
}
