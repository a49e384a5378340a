using System.Collections.Generic;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// The interface for multi target providers, these providers are behaviours that can provide a list of entities.
    /// This could be up to the provider what kind of evaluation is done to provider this target. ('Attack both'
    /// would result in both enemys beeing implaced in this value)
    /// </summary>
    public interface IMultiTargetProvider
    {
        /// <summary>
        /// Gets the target entity.
        /// </summary>
        /// <value>The target entity.</value>
        IEnumerable<Entity> TargetEntities { get; }
    }
}
