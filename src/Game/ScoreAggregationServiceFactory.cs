/*
 * Builds the score aggregation service from the locator, wiring three trackers to the entity
 * database's player filter: kill streaks, multiple hits in one frame and flawless kills.
 */
using Fenralor.Utils;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;

namespace Game
{
    public class ScoreAggregationServiceFactory : IServiceFactory<ScoreAggregationService>
    {
        public ScoreAggregationService Construct(IServiceLocator serviceLocator)
        {
            var globalEvents = serviceLocator.Get<GlobalEvents>();
            var entityDatabase = serviceLocator.Get<EntityDatabase>();
            var playerFilter = entityDatabase.PlayerFilter();

            return new ScoreAggregationService(serviceLocator.Get<ScoreTrackingService>(), serviceLocator.Get<CoroutineService>(),
                new NormalComboTracker(globalEvents, playerFilter),
                new MultiHitTracker(playerFilter, entityDatabase),
                new FlawlessKillTracker(playerFilter, entityDatabase));
        }
    }
}
