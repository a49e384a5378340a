using System.Collections.Generic;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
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

        /// <summary>
        /// Asks to engage; the grant arrives as an EngageEvent on the entity's channel.
        /// </summary>
        public void RequestEngage(Entity entity)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Asks to attack; the grant arrives as an AttackEvent on the entity's channel.
        /// </summary>
        public void RequestAttack(Entity entity)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets the nearest alive entity with the tag, or null.
        /// </summary>
        public Entity RequestTarget(Entity entity, string enemyTag)
        {
            throw new System.NotImplementedException();
        }
    }
}
