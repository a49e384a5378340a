using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Entities;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// A hit between two entities: a container of info components (DamageInfo, ParticipantsInfo, HitPropertiesInfo, ...).
    /// </summary>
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

        /// <summary>
        /// The first component of type T, or null.
        /// </summary>
        public T Get<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Adds a component; one of the same type already held is replaced.
        /// </summary>
        public void AddInfoComponent(object infoComponent)
        {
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
