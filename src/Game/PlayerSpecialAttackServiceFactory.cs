/*
 * Builds the player's special-attack service from the locator's AttackControl and GlobalEvents,
 * using the ScoreBasedSpecialAttackCharger service as its charger, so charge comes from score
 * tracker increases.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;

namespace Game
{
    public class PlayerSpecialAttackServiceFactory : IServiceFactory<PlayerSpecialAttackService>
    {
        public PlayerSpecialAttackService Construct(IServiceLocator serviceLocator)
        {
            var attackControl = serviceLocator.Get<AttackControl>();
            var globalEvents = serviceLocator.Get<GlobalEvents>();
            var chargeService = serviceLocator.Get<ScoreBasedSpecialAttackCharger>();

            return new PlayerSpecialAttackService(attackControl, globalEvents, chargeService);
        }
    }
}
