using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Counts down a number of seconds of game time; true while it runs.
    /// </summary>
    public class Timer
    {
        private readonly float startTime;
        private readonly float duration;

        public Timer(float seconds)
        {
            this.startTime = Time.time;
            this.duration = seconds;
        }

        /// <summary>
        /// Gets whether the time has run out.
        /// </summary>
        public bool expired { get { return Time.time - this.startTime >= this.duration; } }

        /// <summary>
        /// Gets the share of the time that has run, from 0 to 1.
        /// </summary>
        public float progress { get { return this.duration <= 0f ? 1f : Mathf.Clamp01((Time.time - this.startTime) / this.duration); } }

        public static implicit operator bool(Timer timer)
        {
            return timer != null && !timer.expired;
        }
    }
}
