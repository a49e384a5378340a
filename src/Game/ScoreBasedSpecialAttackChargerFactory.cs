/*
 * Builds a ScoreBasedSpecialAttackCharger fed by three trackers: normal combo, multi-hit and
 * flawless kill. All three share one player filter from the EntityDatabase. Only the combo tracker
 * receives GlobalEvents; the other two receive the database instead.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;

namespace Game
{
    public class ScoreBasedSpecialAttackChargerFactory : IServiceFactory<ScoreBasedSpecialAttackCharger>
    {
        public ScoreBasedSpecialAttackCharger Construct(IServiceLocator serviceLocator)
        {
            var globalEvents = serviceLocator.Get<GlobalEvents>();

            var entityDatabase = serviceLocator.Get<EntityDatabase>();
            var playerFilter = entityDatabase.PlayerFilter();
            var normalComboTracker = new NormalComboTracker(globalEvents, playerFilter);
            var multiHitTracker = new MultiHitTracker(playerFilter, entityDatabase);
            var flawlessKillTracker = new FlawlessKillTracker(playerFilter, entityDatabase);

            return new ScoreBasedSpecialAttackCharger(normalComboTracker, multiHitTracker, flawlessKillTracker);
        }
    }
}
