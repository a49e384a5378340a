using System;
using System.Collections.Generic;
using Fenralor.Utils.Services;

namespace Game
{
    /// <summary>
    /// Adds every increase of its trackers to the score and raises (score, delta, trackers).
    /// </summary>
    public class ScoreAggregationService : IService
    {
        public event Action<int, int, IEnumerable<IScoreTracker>> ScoreIncreasedEvent = delegate { };

        private ScoreTrackingService scoreTracking;
        private List<IScoreTracker> trackers = new List<IScoreTracker>();

        public ScoreAggregationService(ScoreTrackingService scoreTracking, params IScoreTracker[] trackers)
        {
            this.scoreTracking = scoreTracking;
            this.trackers.AddRange(trackers);
        }

        public IEnumerable<IScoreTracker> Trackers { get { return trackers; } }
    }
}
