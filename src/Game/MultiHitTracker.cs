using System;
using Fenralor.Utils.Entities;

namespace Game
{
    /// <summary>
    /// One player hit that strikes several enemies at once.
    /// </summary>
    public class MultiHitTracker : IScoreTracker
    {
        private EntityFilter playerFilter;
        private EntityDatabase entityDatabase;

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public MultiHitTracker(EntityFilter playerFilter, EntityDatabase entityDatabase)
        {
            this.playerFilter = playerFilter;
            this.entityDatabase = entityDatabase;
        }
    }
}
