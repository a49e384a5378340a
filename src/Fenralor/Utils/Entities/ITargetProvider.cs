namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// The interface for target providers, these providers are behaviours that can provide a single entity.
    /// This could be chosen on the basis of who is closer, already been selected by player, or other logic.
    /// </summary>
    public interface ITargetProvider
    {
        /// <summary>
        /// Gets the target entity.
        /// </summary>
        /// <value>The target entity.</value>
        Entity TargetEntity { get; }
    }
}
