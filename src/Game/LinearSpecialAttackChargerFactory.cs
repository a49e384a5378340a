/*
 * Builds a LinearSpecialAttackCharger from the locator's GlobalEvents and a player filter created
 * here from the EntityDatabase; the charger reads the first player from that filter on each death
 * event.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;

namespace Game
{
    public class LinearSpecialAttackChargerFactory : IServiceFactory<LinearSpecialAttackCharger>
    {
        public LinearSpecialAttackCharger Construct(IServiceLocator serviceLocator)
        {
            var globalEvents = serviceLocator.Get<GlobalEvents>();

            var entityDatabase = serviceLocator.Get<EntityDatabase>();
            var playerFilter = entityDatabase.PlayerFilter();

            return new LinearSpecialAttackCharger(globalEvents, playerFilter);
        }
    }
}
