/*
 * Cancels incoming damage while the character is in the Defending state. The constructor
 * subscribes to the character state service. Entering Defending registers Modify as a
 * damage-received modifier on the combat handling service, and leaving Defending removes it, so
 * Modify only runs during a block. The nested factory pulls both services from the local locator.
 */
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;

namespace Game
{
    public class DefendModifierService : LocalService, IDamageModifier
    {
        private CombatHandlingService combatHandling;
        private CharacterStateService characterStateService;

        public class DefendModifierServiceFactory : IServiceFactory<DefendModifierService> {
            public DefendModifierService Construct(IServiceLocator serviceLocator) {
                var componentService = serviceLocator.Get<CombatHandlingService>();
                var stateService = serviceLocator.Get<CharacterStateService>();
                return new DefendModifierService(componentService, stateService);
            }
        }

        public DefendModifierService(CombatHandlingService combatHandlingService, CharacterStateService characterStateService)
        {
            this.combatHandling = combatHandlingService;
            this.characterStateService = characterStateService;
            // Add and remove are keyed on the same state, so one enter and one exit of Defending
            // leave no modifier behind.
            this.characterStateService.onStateEntered += HandleOnStateEntered;
            this.characterStateService.onStateExited += HandleOnStateExited;
        }

        private void HandleOnStateEntered(CharacterStateInfo.CharacterState state)
        {
            if (state == CharacterStateInfo.CharacterState.Defending)
            {
                this.combatHandling.AddDamageReceivedModifier(this, Modify);
            }
        }

        private void HandleOnStateExited(CharacterStateInfo.CharacterState state)
        {
            if (state == CharacterStateInfo.CharacterState.Defending)
            {
                this.combatHandling.RemoveDamageReceivedModifier(this, Modify);
            }
        }

        /// <summary>
        /// Mutates and returns the same CombatInfo. Block-breaking hits pass through unchanged. Any
        /// other hit has its DamageInfo zeroed when present and is tagged WasBlockedInfo(true) even
        /// without DamageInfo; for example, a 3-point hit leaves with 0 points and the blocked
        /// flag.
        /// </summary>
        public CombatInfo Modify(CombatInfo incoming)
        {
            // Bail if this is a penetrative hit
            if (incoming.IsBlockBreaking())
            {
                return incoming;
            }

            var damageInfo = incoming.Get<DamageInfo>();
            if (damageInfo != null) {
                damageInfo.DamagePoints = 0;
            }
            incoming.AddInfoComponent(new WasBlockedInfo(true));
            return incoming;
        }
    }
}
