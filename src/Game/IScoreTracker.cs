namespace Game
{
    /// <summary>
    /// Tracks one way of scoring; raises the increase by which its value grows.
    /// </summary>
    public interface IScoreTracker
    {
        int Value { get; }

        event System.Action<IScoreTracker, int> OnValueIncreased;
    }
}
