using UnityEngine;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// Sets the game's time scale; a scale of 0 pauses the game.
    /// </summary>
    public class TimeManagerService : IService
    {
        /// <summary>
        /// Occurs when the time scale is set, with the new scale.
        /// </summary>
        public event System.Action<float> TimescaleUpdatedEvent = delegate { };

        /// <summary>
        /// Gets whether the game is paused.
        /// </summary>
        public bool Paused { get { return Time.timeScale <= 0f; } }

        /// <summary>
        /// Sets the time scale and raises TimescaleUpdatedEvent.
        /// </summary>
        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
            this.TimescaleUpdatedEvent(timeScale);
        }
    }
}
