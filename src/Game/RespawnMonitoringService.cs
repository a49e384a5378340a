/*
 * Sets a ShouldRespawn flag when the player dies and keeps it set until a caller consumes it. The
 * player filter is built once in the constructor, while the death subscription exists only between
 * Start and Stop, and both of those clear the flag.
 */
using System.Linq;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils;

namespace Game
{
    public class RespawnMonitoringService : BasicRunnableService
    {
        private EntityDatabase entityDatabase;
        private GlobalEvents globalEvents;
        private EntityFilter playerFilter;

        public RespawnMonitoringService(EntityDatabase entityDatabase, GlobalEvents globalEvents)
        {
            this.entityDatabase = entityDatabase;
            this.playerFilter = this.entityDatabase.PlayerFilter();
            this.globalEvents = globalEvents;
        }

        private Entity Player {
            // Only the first entity in the filter counts as the player.
            get { return this.playerFilter.FirstOrDefault(); }
        }

        public bool ShouldRespawn { get; private set; }

        public override void Start()
        {
            this.ShouldRespawn = false;
            this.globalEvents.Subscribe<EntityDeathEvent>(OnEntityDied);
        }

        public override void Stop()
        {
            this.ShouldRespawn = false;
            this.globalEvents.Unsubscribe<EntityDeathEvent>(OnEntityDied);
        }

        public void ConsumeRespawn()
        {
            ShouldRespawn = false;
        }

        private void OnEntityDied(EntityDeathEvent deathEvent)
        {
            var victim = deathEvent.Info.Victim();

            // The null check stops a death from matching when the filter holds no player.
            if (this.Player != null && victim == this.Player)
            {
                ShouldRespawn = true;
            }
        }
    }
}
