/*
 * Latches true once this entity's health service raises its death event. The handler is attached
 * in RegisterLocator, not on activation, and removed in OnDeactivate. isDead is never reset, so a
 * death seen once keeps the rule valid.
 */
using Fenralor.Utils.Services;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;


namespace Game
{
    public class EntityDeadRule : Rule, ILocatorInteractor
    {
        private HealthService myHealth;
        private bool isDead;

        public EntityDeadRule()
        {
        }

        public override bool Valid => isDead;

        public void RegisterLocator(IServiceLocator locator)
        {
            myHealth = locator.Get<HealthService>();
            myHealth.DeathEvent += OnDeathEvent;
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            myHealth.DeathEvent -= OnDeathEvent;
        }

        private void OnDeathEvent(Fenralor.Utils.Entities.Entity culprit, int damagePoints)
        {
            isDead = true;
        }
    }
}
