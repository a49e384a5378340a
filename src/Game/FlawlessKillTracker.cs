using System;
using Fenralor.Utils.Entities;

namespace Game
{
    /// <summary>
    /// A kill made without the player taking damage since that enemy was first hit.
    /// </summary>
    public class FlawlessKillTracker : IScoreTracker
    {
        private EntityFilter playerFilter;
        private EntityDatabase entityDatabase;

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public FlawlessKillTracker(EntityFilter playerFilter, EntityDatabase entityDatabase)
        {
            this.playerFilter = playerFilter;
            this.entityDatabase = entityDatabase;
        }
    }
}
