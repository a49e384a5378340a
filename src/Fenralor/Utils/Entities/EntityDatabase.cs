using System;
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// Holds the entities that exist now, and the filters that keep track of them.
    /// </summary>
    public class EntityDatabase : IService
    {
        private readonly List<Entity> entities = new List<Entity>();
        private readonly List<EntityFilter> filters = new List<EntityFilter>();
        private Action<Entity> entityAdded = delegate { };

        /// <summary>
        /// Gets a live view of the entities that match the predicate.
        /// </summary>
        public EntityFilter GetFilter(Func<Entity, bool> predicate)
        {
            var filter = new EntityFilter(predicate, this.entities);
            this.filters.Add(filter);
            return filter;
        }

        /// <summary>
        /// Gets a live view of the entities that have any of the tags.
        /// </summary>
        public EntityFilter GetAnyTagFilter(params string[] tags)
        {
            return this.GetFilter(entity => tags.Any(entity.HasTag));
        }

        /// <summary>
        /// Calls the handler with every entity now in the database and with each one added later.
        /// </summary>
        public void SubscribeToEntities(Action<Entity> handler)
        {
            this.entities.ForEach(handler);
            this.entityAdded += handler;
        }

        /// <summary>
        /// Stops the filter from following entities that are added or removed.
        /// </summary>
        public void UnsubscribeFilter(EntityFilter filter)
        {
            this.filters.Remove(filter);
        }

        public void Add(Entity entity)
        {
            if (entity == null || this.entities.Contains(entity))
            {
                return;
            }
            this.entities.Add(entity);
            foreach (var filter in this.filters)
            {
                filter.Add(entity);
            }
            this.entityAdded(entity);
        }

        public void Remove(Entity entity)
        {
            this.entities.Remove(entity);
            foreach (var filter in this.filters)
            {
                filter.Remove(entity);
            }
        }
    }
}
