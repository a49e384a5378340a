/*
 * Tracks an entity's hit points between 0 and a maximum taken at activation, and raises events
 * when it is harmed, healed or killed. OnActivate must run first: until then HealthPointsMax is 0,
 * so any write through HealthPoints clamps health to 0. Once health reaches 0, Harm and Heal both
 * return early, so death is final and DeathEvent is raised once.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Serialization;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    public class HealthService : LocalService
    {
        private delegate void DamageEventHandler(int damage);
        public delegate void DeathEventHandler(Entities.Entity culprit, int damage);
        public delegate void HealEventHandler(int healing);

        [SerializeField] private int healthPoints;

        private event DamageEventHandler DamageEvent = (a) => { };
        public event DeathEventHandler DeathEvent = (a, b) => { };
        public event HealEventHandler HealedEvent = (a) => { };

        public int HealthPointsMax { get; private set; }

        public int HealthPoints
        {
            get { return healthPoints; }
            // Every write is clamped; for example, with a maximum of 100 and 90 health, healing 30
            // stores 100.
            private set { healthPoints = Mathf.Clamp(value, 0, HealthPointsMax); }
        }

        public override void OnActivate()
        {
            base.OnActivate();
            HealthPointsMax = healthPoints;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
        }

        public void Harm(int damagePoints, Entities.Entity culprit = null)
        {
            if (HealthPoints <= 0)
                return;

            HealthPoints -= damagePoints;
            DamageEvent(damagePoints);

            if (HealthPoints <= 0)
                DeathEvent(culprit, damagePoints);
        }

        public void Heal(int healingPoints)
        {
            if (HealthPoints <= 0)
                return;

            HealthPoints += healingPoints;
            // This reports the requested amount, not the amount applied, so the example above
            // passes 30 even though only 10 was added.
            HealedEvent(healingPoints);
        }
        
        public void Kill()
        {
            // For positive health, twice the current value drives HealthPoints to 0 through the
            // clamp, so DeathEvent fires with no culprit.
            Harm(healthPoints*2);
        }
    }
}
