/*
 * Adds each tracker increase to the shared score at once and batches the notifications. The first
 * increase in a batch starts a coroutine that waits for the end of the frame. The coroutine then
 * raises one event with the new total, the summed increase and the distinct trackers that rose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Game
{
    public class ScoreAggregationService : IService
    {
        public event Action<int, int, IEnumerable<IScoreTracker>> ScoreIncreasedEvent = delegate { };

        private ScoreTrackingService scoreTracking;
        private CoroutineService coroutines;
        private readonly List<IScoreTracker> increased = new List<IScoreTracker>();
        private int delta;

        public ScoreAggregationService(ScoreTrackingService scoreTracking, CoroutineService coroutines, params IScoreTracker[] trackers)
        {
            this.scoreTracking = scoreTracking;
            this.coroutines = coroutines;
            foreach (var tracker in trackers)
            {
                tracker.OnValueIncreased += this.OnValueIncreased;
            }
        }

        private void OnValueIncreased(IScoreTracker tracker, int increase)
        {
            this.scoreTracking.Score.Value += increase;
            // An empty list means no coroutine is pending, and the check runs before the tracker
            // is added, so each batch starts just one coroutine.
            if (this.increased.Count == 0)
            {
                this.coroutines.StartCoroutine(this.RaiseAtEndOfFrame());
            }
            this.delta += increase;
            if (!this.increased.Contains(tracker))
            {
                this.increased.Add(tracker);
            }
        }

        private IEnumerator RaiseAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            // The batch is copied and cleared before raising, so increases made by listeners open
            // a new batch.
            var trackers = this.increased.ToArray();
            var delta = this.delta;
            this.increased.Clear();
            this.delta = 0;
            // Example: a combo +1 and a multi-hit +2 in one frame give one event with delta 3 and
            // both trackers.
            this.ScoreIncreasedEvent(this.scoreTracking.Score.Value, delta, trackers);
        }
    }
}
