/*
 * Requests engagement from the combat arbiter on every read of Valid, and passes once the
 * arbiter's answer arrives as an engage event on the communication channel. Activation clears the
 * permission flag, and after that it stays set. The rule then remains valid until the next
 * activation, while still sending a request on each read.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils;
using UnityEngine;
using Serializable = UnityEngine.SerializeField;

namespace Game
{
    public class RequestEngageRule : Rule, ILocatorInteractor, ICommunicant
    {
        private Entity thisEntity;
        private bool receivedPermission;
        private IEventDispatcher communicationChannel;
        private IServiceLocator locator;

        public override bool Valid
        {
            get
            {
                locator.Get<CombatArbiter>().RequestEngage(thisEntity);
                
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
            // Subscribed when the channel is registered and unsubscribed only in OnDeactivate.
            this.communicationChannel.Subscribe<EngageEvent>(OnEngage);
        }

        public override void OnActivate()
        {
            base.OnActivate();
            receivedPermission = false;
        }
        
        public override void OnDeactivate()
        {
            base.OnDeactivate();
            communicationChannel.Unsubscribe<EngageEvent>(OnEngage);
        }
        
        private void OnEngage(EngageEvent obj)
        {
            receivedPermission = true;
        }
    }
}
