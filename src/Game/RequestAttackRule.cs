/*
 * Asks the combat arbiter for permission to attack after a randomised pause, and passes once
 * permission arrives as an attack event on the communication channel. OnActivate must run before
 * Valid is read, because it creates the timer.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils;
using UnityEngine;
using Serializable = UnityEngine.SerializeField;
using Fenralor.Utils.Serialization;

namespace Game
{
    public class RequestAttackRule : Rule, ILocatorInteractor, ICommunicant
    {
        [Serializable] [ExposeTag] private float pauseBeforeAttackTime = 2.2f;
        [Serializable] [ExposeTag] private float timeDeviation = 0.5f;
        private Entity thisEntity;
        private bool receivedPermission;
        private IEventDispatcher communicationChannel;
        private Timer timer;
        private IServiceLocator locator;
        public override bool Valid
        {
            get
            {
                // After the pause, every read of Valid sends another request until permission
                // arrives; reads before the pause ends send nothing.
                if (timer.expired)
                    locator.Get<CombatArbiter>().RequestAttack(thisEntity);
                
                return receivedPermission;
            }
        }

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
            thisEntity = locator.Get<Entity>();
        }

        public void RegisterCommunicationChannel(IEventDispatcher communicationChannel)
        {
            this.communicationChannel = communicationChannel;
            this.communicationChannel.Subscribe<AttackEvent>(OnAttack);
        }

        public override void OnActivate()
        {
            base.OnActivate();
            receivedPermission = false;
            // The pause is pauseBeforeAttackTime scaled by a random factor in [1 - timeDeviation,
            // 1 + timeDeviation]; with 2.2 and 0.5, it falls between 1.1 and 3.3.
            timer = new Timer(Random.Range(1 - timeDeviation, 1 + timeDeviation) * pauseBeforeAttackTime);
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            communicationChannel.Unsubscribe<AttackEvent>(OnAttack);
        }
        
        private void OnAttack(AttackEvent obj)
        {
            // Permission stays granted until the next activation clears it.
            receivedPermission = true;
        }
        
    }
}
