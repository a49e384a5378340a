using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils;

namespace Objectives
{
    /// <summary>
    /// GetNextObjectives is given both the live objectives and the ids already claimed, so it can
    /// choose the next specifications from the full state. A true result from ObjectiveClaimed or
    /// ObjectiveCompleted means the schedule should run again. Specifications are looked up by the
    /// objective's integer unique identifier.
    /// </summary>
    public interface IObjectiveScheduler
    {
        /// <summary>
        /// Gets all the available objectives to add to the current objectives list.
        /// </summary>
        /// <returns>All the available objectives to choose from</returns>
        List<ObjectiveSpecification> GetNextObjectives(List<Objective> currentObjectives, List<int> claimedIds);

        /// <summary>
        /// Alert the scheduler that an objective is claimed
        /// </summary>
        /// <param name="claimedObjective">The claimed objective.</param>
        /// <returns>True if the scedule needs to be run binding size</returns>
        bool ObjectiveClaimed(Objective claimedObjective);

        /// <summary>
        /// Alert the scheduler that an objective is completed
        /// </summary>
        /// <param name="completedObjective">The completed objective.</param>
        bool ObjectiveCompleted(Objective completedObjective);

        /// <summary>
        /// Resets this scheduler.
        /// </summary>
        void ForceReset();

        /// <summary>
        /// Gets all the specifications managed by this scheduler.
        /// </summary>
        /// <returns></returns>
        IEnumerable<ObjectiveSpecification> AllSpecifications();

        /// <summary>
        /// Gets a specification within the current scheduler for a given objective. 
        /// </summary>
        /// <param name="uniqueIdentifier">UniqueIdentifier of the objective</param>
        /// <returns></returns>
        ObjectiveSpecification GetSpecificationForObjective(int uniqueIdentifier);
    }
}
