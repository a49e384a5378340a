namespace Fenralor.Utils.Score
{
    /// <summary>
    /// A score retrieved from the score server.
    /// </summary>
    public class HighscoreData
    {
    }
}
