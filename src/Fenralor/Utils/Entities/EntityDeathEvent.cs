using Game;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// Raised on GlobalEvents when a hit kills an entity.
    /// </summary>
    public class EntityDeathEvent : IEvent
    {
        public EntityDeathEvent(CombatInfo info)
        {
            this.Info = info;
        }

        /// <summary>
        /// Gets the killing hit.
        /// </summary>
        public CombatInfo Info { get; private set; }
    }
}
