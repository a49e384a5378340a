/*
 * Contract for score trackers: a current value and an increase event carrying the tracker and
 * amount.
 */
namespace Game
{
    public interface IScoreTracker
    {
        int Value { get; }

        event System.Action<IScoreTracker, int> OnValueIncreased;
    }
}
