/*
 * Two rules that latch true once the character state service reports entering, or exiting, the
 * configured state after the rule activates. Each clears its flag and subscribes in OnActivate and
 * unsubscribes in OnDeactivate, so RegisterLocator must run first to provide the service. After a
 * match the flag stays true, whatever states follow, until the next activation.
 */
using Serializable = UnityEngine.SerializeField;

using Fenralor.Utils.AI;
using Fenralor.Utils.Services;


namespace Game
{
    public class CharacterStateEnteredRule : Rule, ILocatorInteractor
    {
        [Serializable]
        private CharacterStateInfo.CharacterState enterState;
        private CharacterStateService stateService;

        /// <summary>
        /// This is a latched flag that only OnActivate resets.
        /// </summary>
        bool valid;
        public override bool Valid
        {
            get
            {
                return this.valid;
            }
        }
        public override string DisplayName => "Entered state: " + this.enterState;
        public void RegisterLocator(IServiceLocator locator)
        {
            this.stateService = locator.Get<CharacterStateService>();
        }
        public override void OnActivate()
        {
            base.OnActivate();
            this.valid = false;
            // Subscribing after the reset means state changes from before activation cannot count.
            this.stateService.onStateEntered += HandleOnStateEntered;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            this.stateService.onStateEntered -= HandleOnStateEntered;
        }

        void HandleOnStateEntered(CharacterStateInfo.CharacterState state)
        {
            // Other states leave the flag unchanged, so a later, different state does not undo an
            // earlier match.
            if (state == this.enterState)
                this.valid = true;
        }

    }

    public class CharacterStateExitedRule : Rule, ILocatorInteractor
    {
        [Serializable]
        private CharacterStateInfo.CharacterState exitState;
        private CharacterStateService stateService;

        bool valid;
        public override bool Valid
        {
            get
            {
                return this.valid;
            }
        }
        public override string DisplayName => "Exited state: " + this.exitState;
        public void RegisterLocator(IServiceLocator locator)
        {
            this.stateService = locator.Get<CharacterStateService>();
        }

        public override void OnActivate()
        {
            base.OnActivate();
            // This follows the same reset-then-subscribe order as the entered rule.
            this.valid = false;
            this.stateService.onStateExited += HandleOnStateExited;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            this.stateService.onStateExited -= HandleOnStateExited;
        }

        void HandleOnStateExited(CharacterStateInfo.CharacterState state)
        {
            if (state == this.exitState)
                this.valid = true;
        }
    }
}
