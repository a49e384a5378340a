/*
 * Raises special-attack charge by a fixed 0.2 whenever the current living player kills another
 * entity. It subscribes to EntityDeathEvent in its constructor, so it listens as soon as it is
 * built, and its empty OnActivate and OnDeactivate leave that subscription alone. Five such kills
 * add 1.0 in total.
 */
using System;
using SLinq;
using Fenralor.Utils.Entities;
using Fenralor.Utils;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;

namespace Game
{
    public class LinearSpecialAttackCharger : ISpecialAttackCharger
    {
        private const float CHARGE_PER_KILL = 0.2f;

        public event Action<float> OnValueIncreased = delegate { };

        private GlobalEvents globalEvents;
        private EntityFilter playerFilter;

        public LinearSpecialAttackCharger(GlobalEvents globalEvents, EntityFilter playerFilter)
        {
            this.globalEvents = globalEvents;
            this.playerFilter = playerFilter;
            this.globalEvents.Subscribe<EntityDeathEvent>(this.OnEntityDeathEvent, false);
        }


        /// <summary>
        /// Re-read on each access: the first entity in the filter, or null when that entity is
        /// dead.
        /// </summary>
        private Entity Player
        {
            get
            {
                var player = this.playerFilter.FirstOrDefault();
                return player != null && player.IsAlive() ? player : null;
            }
        }

        public void OnActivate()
        {
        }

        public void OnDeactivate()
        {
        }

        private void OnEntityDeathEvent(EntityDeathEvent obj)
        {
            // Deaths where the victim is the player do not add charge.
            if (obj.Info.Victim() != this.Player && this.Player == obj.Info.Culprit())
            {
                this.OnValueIncreased(CHARGE_PER_KILL);
            }
        }
    }

    public class LocalServiceFactory
    {
    }
}
