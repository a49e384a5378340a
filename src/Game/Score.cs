/*
 * A mutable score value, shared through ScoreTrackingService and raised by the aggregation
 * service.
 */
namespace Game
{
    public class Score
    {
        public int Value { get; set; }
    }
}
