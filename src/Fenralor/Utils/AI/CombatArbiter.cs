using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Game;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Grants engaging to a limited number of entities and attacking to one at a time, answering a
    /// grant with an EngageEvent or AttackEvent on the requester's channel.
    /// </summary>
    public class CombatArbiter : IService
    {
        [SerializeField] private int maxEngaging = 2;
        [SerializeField] private int maxAttacking = 1;

        private readonly Dictionary<Entity, RequestType> holds = new Dictionary<Entity, RequestType>();
        private readonly EntityFilter alive = GlobalServiceLocator.Instance.Get<EntityDatabase>().GetFilter(e => e.IsAlive());

        /// <summary>
        /// Asks to engage; the grant arrives as an EngageEvent on the entity's channel.
        /// </summary>
        public void RequestEngage(Entity entity)
        {
            this.Request(entity, RequestType.Engage, this.maxEngaging, new EngageEvent());
        }

        /// <summary>
        /// Asks to attack; the grant arrives as an AttackEvent on the entity's channel.
        /// </summary>
        public void RequestAttack(Entity entity)
        {
            this.Request(entity, RequestType.Attack, this.maxAttacking, new AttackEvent());
        }

        /// <summary>
        /// Gets the nearest alive entity with the tag, or null.
        /// </summary>
        public Entity RequestTarget(Entity entity, string enemyTag)
        {
            return this.alive.Where(e => e.HasTag(enemyTag))
                .OrderBy(e => (e.Position() - entity.Position()).sqrMagnitude).FirstOrDefault();
        }

        /// <summary>
        /// Drops the holds of the dead, then grants the request while fewer than the limit of the
        /// others hold the same (an attacker is engaged too); a denied request changes no hold.
        /// </summary>
        private void Request(Entity entity, RequestType type, int limit, AIEvent grant)
        {
            foreach (var holder in this.holds.Keys.ToList())
            {
                if (!holder.IsAlive())
                {
                    this.holds[holder] = RequestType.Drop;
                }
            }
            if (this.holds.Count(h => h.Key != entity && h.Value >= type) < limit)
            {
                this.holds[entity] = type;
                entity.CommunicationChannel.Invoke(grant);
            }
        }
    }
}
