/*
 * A service owning one Score object, whose reference is set once in the constructor.
 */
using Fenralor.Utils.Services;

namespace Game
{
    public class ScoreTrackingService : IService
    {
        public ScoreTrackingService()
        {
            Score = new Score();
        }

        public Score Score { get; private set; }
    }
}
