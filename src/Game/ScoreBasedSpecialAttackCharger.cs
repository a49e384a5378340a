/*
 * Converts score tracker increases into special-attack charge at 0.003 per counted point. Trackers
 * given to the constructor are subscribed in OnActivate and unsubscribed in OnDeactivate, so the
 * calls must pair: a second OnActivate without a matching OnDeactivate adds the handler twice and
 * doubles each increment.
 */
using System;
using System.Collections.Generic;
using Fenralor.Utils;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;

namespace Game
{
    public class ScoreBasedSpecialAttackCharger : ISpecialAttackCharger
    {
        private const float INCREMENT_PER_COUNT = 0.003f;

        public event Action<float> OnValueIncreased = delegate {};

        private List<IScoreTracker> scoreTrackers = new List<IScoreTracker>();

        /// <summary>
        /// With no trackers the charger never raises OnValueIncreased.
        /// </summary>
        public ScoreBasedSpecialAttackCharger(params IScoreTracker[] trackers) {
            this.scoreTrackers.AddRange(trackers);
        }

        public void OnActivate() {
            foreach (var tracker in this.scoreTrackers) {
                tracker.OnValueIncreased += OnScoreIncreasedEvent;
            }
        }

        public void OnDeactivate() {
            foreach (var tracker in this.scoreTrackers) {
                tracker.OnValueIncreased -= OnScoreIncreasedEvent;
            }
        }

        private void OnScoreIncreasedEvent(IScoreTracker tracker, int increase)
        {
            // For example, an increase of 10 gives 0.03, and filling from 0 to 1 takes 334 counted
            // points.
            var increment = increase * INCREMENT_PER_COUNT;
            this.OnValueIncreased(increment);
        }
    }
}
