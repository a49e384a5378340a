using System;
using System.Collections.Generic;
using Fenralor.Utils;

namespace Objectives
{
    /// <summary>
    /// Objectives are exposed only as an enumerable here; CurrentScheduler supplies them. Created,
    /// Progress, Completed and Claimed are raised as separate events, so following an objective
    /// through its life means subscribing to each. StopTracking pauses tracking, and ResumeTracking
    /// restarts it; only ForceReset clears progress.
    /// </summary>
    public interface IObjectiveCollection
    {
        /// <summary>
        /// Occurs when an objective is completed.
        /// </summary>
        event Action<Objective> OnObjectiveCompleted;

        /// <summary>
        /// Occurs when an objective is claimed.
        /// </summary>
        event Action<Objective> OnObjectiveClaimed;

        /// <summary>
        /// Occurs when an objective is created.
        /// </summary>
        event Action<Objective> OnObjectiveCreated;

        /// <summary>
        /// Occurs when an objective has progressed.
        /// </summary>
        event Action<Objective, float> OnObjectiveProgress;
        
        /// <summary>
        /// Gets the current objectives.
        /// </summary>
        IEnumerable<Objective> CurrentObjectives { get; }

        /// <summary>
        /// Gets the current scheduler that is populating this collection.
        /// </summary>
        IObjectiveScheduler CurrentScheduler { get; }

        /// <summary>
        /// Forces the reset of all pregress and objectives to 0, and starts tracking them again.
        /// </summary>
        void ForceReset();

        /// <summary>
        /// Stops tracking any objective related keys. Useful for things like the main menu, or pause screen.
        /// </summary>
        void StopTracking();

        /// <summary>
        /// Starts tracking objectives again. Useful for things like the main menu, or pause screen.
        /// </summary>
        void ResumeTracking();
    }
}
