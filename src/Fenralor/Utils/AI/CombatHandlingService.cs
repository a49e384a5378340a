using System;
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Game;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// The one entry through which a hit reaches an entity: the hit goes through the damage-received
    /// modifiers, DamageReceivedEvent is raised, the entity's health is harmed and a killing hit
    /// raises EntityDeathEvent on GlobalEvents.
    /// </summary>
    public class CombatHandlingService : LocalService, ILocatorInteractor
    {
        public event System.Action<CombatInfo> DamageReceivedEvent = delegate { };

        private readonly List<KeyValuePair<IDamageModifier, Func<CombatInfo, CombatInfo>>> damageReceivedModifiers =
            new List<KeyValuePair<IDamageModifier, Func<CombatInfo, CombatInfo>>>();

        private IServiceLocator locator;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        public void AddDamageReceivedModifier(IDamageModifier modifier, Func<CombatInfo, CombatInfo> modify)
        {
            this.damageReceivedModifiers.Add(new KeyValuePair<IDamageModifier, Func<CombatInfo, CombatInfo>>(modifier, modify));
        }

        public void RemoveDamageReceivedModifier(IDamageModifier modifier, Func<CombatInfo, CombatInfo> modify)
        {
            this.damageReceivedModifiers.RemoveAll(m => m.Key == modifier && m.Value == modify);
        }

        /// <summary>
        /// Delivers a hit to this entity; a dead entity takes no more hits.
        /// </summary>
        public void ReceiveHit(CombatInfo info)
        {
            var entity = this.locator.Get<Entity>();
            var health = entity.HealthService();
            if (health.HealthPoints <= 0)
            {
                return;
            }
            if (info.Victim() == null)
            {
                info.AddInfoComponent(new ParticipantsInfo(entity, info.Culprit()));
            }
            if (info.Get<LocationInfo>() == null)
            {
                info.AddInfoComponent(new LocationInfo(entity.Position()));
            }
            foreach (var modifier in this.damageReceivedModifiers.ToList())
            {
                info = modifier.Value(info);
            }
            this.DamageReceivedEvent(info);
            var damage = info.Get<DamageInfo>();
            health.Harm(damage == null ? 0 : damage.DamagePoints, info.Culprit());
            if (health.HealthPoints <= 0)
            {
                this.locator.Get<GlobalEvents>().Invoke(new EntityDeathEvent(info));
            }
        }
    }
}
