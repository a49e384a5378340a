/*
 * A filtered view kept beside EntityDatabase: it starts from its own copy of the given entities,
 * the database forwards each later Add and Remove while the filter stays subscribed, and the
 * predicate runs only at enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// A live view of the entities of the database that match a predicate, tested when enumerated.
    /// </summary>
    public class EntityFilter : IEnumerable<Entity>
    {
        private readonly Func<Entity, bool> predicate;
        private readonly List<Entity> entities;

        public EntityFilter(Func<Entity, bool> predicate, IEnumerable<Entity> entities)
        {
            this.predicate = predicate;
            this.entities = entities.ToList();
        }

        public IEnumerator<Entity> GetEnumerator()
        {
            // The matches are copied out first, so entities may be added or removed while the
            // caller loops.
            return this.entities.Where(this.predicate).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal void Add(Entity entity)
        {
            this.entities.Add(entity);
        }

        internal void Remove(Entity entity)
        {
            this.entities.Remove(entity);
        }
    }
}
