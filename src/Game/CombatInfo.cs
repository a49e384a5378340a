/*
 * Describes one hit as a set of info objects, at most one per exact runtime type; the query
 * methods read ParticipantsInfo, HitPropertiesInfo or DamageInfo and return null, a zero vector or
 * false when that part is absent.
 */
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Entities;
using UnityEngine;

namespace Game
{
    public class CombatInfo
    {
        private readonly List<object> components = new List<object>();

        public CombatInfo(params object[] infoComponents)
        {
            foreach (var component in infoComponents)
            {
                AddInfoComponent(component);
            }
        }

        public T Get<T>() where T : class
        {
            // Get matches assignable types, so when a subclass and its base are both held, the one
            // added earlier is returned.
            return components.OfType<T>().FirstOrDefault();
        }

        public void AddInfoComponent(object infoComponent)
        {
            // Replacing by exact type means a second DamageInfo drops the first, while a subclass
            // instance is kept beside an instance of its base type.
            components.RemoveAll(c => c.GetType() == infoComponent.GetType());
            components.Add(infoComponent);
        }

        public Entity Victim()
        {
            var participants = Get<ParticipantsInfo>();
            return participants == null ? null : participants.Victim;
        }

        public Entity Culprit()
        {
            var participants = Get<ParticipantsInfo>();
            return participants == null ? null : participants.Culprit;
        }

        public Vector3 ImpactDirection()
        {
            var properties = Get<HitPropertiesInfo>();
            return properties == null ? Vector3.zero : properties.Direction;
        }

        public bool IsHarming()
        {
            var damage = Get<DamageInfo>();
            // A DamageInfo with zero or negative points does not count as harming.
            return damage != null && damage.DamagePoints > 0;
        }

        public bool IsStunning()
        {
            var properties = Get<HitPropertiesInfo>();
            return properties != null && properties.Stunning;
        }

        public bool IsInterrupting()
        {
            var properties = Get<HitPropertiesInfo>();
            return properties != null && properties.Interrupting;
        }

        public bool IsBlockBreaking()
        {
            var properties = Get<HitPropertiesInfo>();
            return properties != null && properties.BlockBreaking;
        }
    }
}
