using System;
using Fenralor.Utils;
using Fenralor.Utils.Entities;

namespace Game
{
    /// <summary>
    /// The player's kills in a row; the streak is broken when the player takes damage.
    /// </summary>
    public class NormalComboTracker : IScoreTracker
    {
        private GlobalEvents globalEvents;
        private EntityFilter playerFilter;

        public event Action<IScoreTracker, int> OnValueIncreased = delegate { };

        public int Value { get; private set; }

        public NormalComboTracker(GlobalEvents globalEvents, EntityFilter playerFilter)
        {
            this.globalEvents = globalEvents;
            this.playerFilter = playerFilter;
        }
    }
}
