/*
 * Records whether a hit was blocked, set once by the constructor.
 */
namespace Game
{
    public class WasBlockedInfo
    {
        public WasBlockedInfo(bool wasBlocked)
        {
            WasBlocked = wasBlocked;
        }

        public bool WasBlocked { get; private set; }
    }
}
