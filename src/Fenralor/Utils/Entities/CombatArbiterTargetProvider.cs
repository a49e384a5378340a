using Fenralor.Utils.AI;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// Provides the target the CombatArbiter gave the entity.
    /// </summary>
    public class CombatArbiterTargetProvider : LocalService, ITargetProvider
    {
        /// <summary>
        /// Gets or sets the target entity.
        /// </summary>
        public Entity TargetEntity { get; set; }
    }
}
