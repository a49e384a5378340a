/*
 * Counts how many damage events players cause within one rendered frame and reports once two or
 * more land. Value resets at the first player hit of a new frame, then follows that frame's hit
 * count. Each increase event carries only the growth since the last report.
 */
using System;
using System.Linq;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using UnityEngine;

namespace Game
{
    public class MultiHitTracker : IScoreTracker
    {
        private EntityFilter playerFilter;
        /// <summary>
        /// Since -1 never equals Time.frameCount, the first player hit always starts a new frame.
        /// </summary>
        private int hitFrame = -1;
        private int struck;

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public MultiHitTracker(EntityFilter playerFilter, EntityDatabase entityDatabase)
        {
            this.playerFilter = playerFilter;
            entityDatabase.SubscribeToEntities(entity => entity.Services.Get<CombatHandlingService>().DamageReceivedEvent += this.OnDamageReceived);
        }

        private void OnDamageReceived(CombatInfo info)
        {
            if (!this.playerFilter.Contains(info.Culprit()))
            {
                return;
            }
            if (this.hitFrame != Time.frameCount)
            {
                this.hitFrame = Time.frameCount;
                this.struck = 0;
                this.Value = 0;
            }
            this.struck++;
            if (this.struck > 1)
            {
                // Example with three hits in one frame: the first leaves Value at 0; the second
                // gives increase 2 and Value 2; the third gives increase 1 and Value 3.
                var increase = this.struck - this.Value;
                this.Value = this.struck;
                this.OnValueIncreased(this, increase);
            }
        }
    }
}
