/*
 * Counts player kills in a streak. Each death whose culprit is a player adds one, and a harming
 * hit on a watched player resets the count to 0. The damage listener is added when a player kills
 * while differing from the last one watched.
 */
using System;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;

namespace Game
{
    public class NormalComboTracker : IScoreTracker
    {
        private EntityFilter playerFilter;
        private Entity watchedPlayer;

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public NormalComboTracker(GlobalEvents globalEvents, EntityFilter playerFilter)
        {
            this.playerFilter = playerFilter;
            globalEvents.Subscribe<EntityDeathEvent>(this.OnEntityDeath, false);
        }

        private void OnEntityDeath(EntityDeathEvent death)
        {
            var culprit = death.Info.Culprit();
            if (!this.playerFilter.Contains(culprit))
            {
                return;
            }
            // A streak starts with a kill: from then on, the hits that harm the player break it.
            if (culprit != this.watchedPlayer)
            {
                this.watchedPlayer = culprit;
                // The listener keeps Value when the hit does not harm and sets it to 0 when it
                // does.
                culprit.Services.Get<CombatHandlingService>().DamageReceivedEvent += info => this.Value = info.IsHarming() ? 0 : this.Value;
            }
            // Value is not reset when the watched player changes, so the count continues from its
            // current number.
            this.Value++;
            this.OnValueIncreased(this, 1);
        }
    }
}
