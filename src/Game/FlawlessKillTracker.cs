/*
 * Counts player kills on enemies made without the player taking harmful damage between the enemy's
 * first player hit and its death. The constructor hooks the damage event of each entity handed to
 * the database subscription. A player hit on an untracked victim marks it unhurt and subscribes to
 * its death. Any harming hit on a player clears the mark for all tracked enemies. The death
 * handler scores one point when the mark still holds and a player is the killer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;

namespace Game
{
    public class FlawlessKillTracker : IScoreTracker
    {
        private EntityFilter playerFilter;
        /// <summary>
        /// Maps each enemy to true while no player has been harmed since a player first hit it; the
        /// entry is removed on the enemy's death.
        /// </summary>
        private readonly Dictionary<Entity, bool> unhurtSinceFirstHit = new Dictionary<Entity, bool>();

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public FlawlessKillTracker(EntityFilter playerFilter, EntityDatabase entityDatabase)
        {
            this.playerFilter = playerFilter;
            entityDatabase.SubscribeToEntities(entity => entity.Services.Get<CombatHandlingService>().DamageReceivedEvent += this.OnDamageReceived);
        }

        private void OnDamageReceived(CombatInfo info)
        {
            var victim = info.Victim();
            if (this.playerFilter.Contains(victim) && info.IsHarming())
            {
                // Iterates over a copy of the keys, since the dictionary is written to inside the
                // loop.
                foreach (var enemy in this.unhurtSinceFirstHit.Keys.ToList())
                {
                    this.unhurtSinceFirstHit[enemy] = false;
                }
            }
            else if (this.playerFilter.Contains(info.Culprit()) && !this.unhurtSinceFirstHit.ContainsKey(victim))
            {
                this.unhurtSinceFirstHit[victim] = true;
                // The lambda captures the victim so the death handler knows which entry to check.
                victim.HealthService().DeathEvent += (culprit, damage) => this.OnEnemyDeath(victim, culprit);
            }
        }

        private void OnEnemyDeath(Entity enemy, Entity culprit)
        {
            // Example: a player hits the enemy (true), then takes a harming hit (false), and the
            // enemy dies, so there is no point; without that harming hit, a player kill adds 1.
            if (this.unhurtSinceFirstHit[enemy] && this.playerFilter.Contains(culprit))
            {
                this.Value++;
                this.OnValueIncreased(this, 1);
            }
            // Removed whatever the outcome, so a later first hit on the same entity starts a fresh
            // entry.
            this.unhurtSinceFirstHit.Remove(enemy);
        }
    }
}
