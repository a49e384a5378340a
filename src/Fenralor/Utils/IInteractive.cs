namespace Fenralor.Utils
{
    /// <summary>
    /// Interface for what the player may interact with or not.
    /// </summary>
    public interface IInteractive
    {
        /// <summary>
        /// Gets whether interaction is enabled.
        /// </summary>
        bool IsInteractive { get; }

        /// <summary>
        /// Enables interaction.
        /// </summary>
        void EnableInteraction();

        /// <summary>
        /// Disables interaction.
        /// </summary>
        void DisableInteraction();
    }
}
