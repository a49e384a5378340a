using System;
using System.Collections.Generic;
using Fenralor.Utils.Services;

namespace Game
{
    /// <summary>
    /// Adds every increase of its trackers to the score and raises (score, delta, trackers that increased).
    /// </summary>
    public class ScoreAggregationService : IService
    {
        public event Action<int, int, IEnumerable<IScoreTracker>> ScoreIncreasedEvent = delegate { };

        private ScoreTrackingService scoreTracking;

        public ScoreAggregationService(ScoreTrackingService scoreTracking, params IScoreTracker[] trackers)
        {
            this.scoreTracking = scoreTracking;
            foreach (var tracker in trackers)
            {
                tracker.OnValueIncreased += this.OnValueIncreased;
            }
        }

        private void OnValueIncreased(IScoreTracker tracker, int increase)
        {
            var score = this.scoreTracking.Score;
            score.Value += increase;
            this.ScoreIncreasedEvent(score.Value, increase, new[] { tracker });
        }
    }
}
