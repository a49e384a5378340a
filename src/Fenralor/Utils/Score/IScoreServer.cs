using System;
using System.Linq;
using Fenralor.Utils.Users;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.Score
{
    /// <summary>
    /// The score engine delegate for the retrieve score callback.
    /// </summary> 
    public delegate void RetrieveScoreHandler(bool success, string error, HighscoreData score);

    /// <summary>
    /// The score engine delegate for the submit score callback.
    /// @see SubmitScore
    /// </summary>
    public delegate void SubmitScoreToDBHandler(bool success, string error);

    /// <summary>
    /// Interface exposed by the engine.
    /// </summary>
    public interface IScoreServer : IService
    {
        /// <summary>
        /// Accesor for user service. Used for storing users public ID
        /// </summary>
        IUserService UserService { get; }

        /// <summary>
        /// Asks the engine to retrieve currently top scoring user.
        /// </summary>
        /// <param name="friendsOnly">Only check scores agains user's friends.</param>
        /// <param name="tableID">Specifies from which table score should be pulled.</param>
        /// <param name="fromDate">Filter scores only after specified date.</param>
        /// <param name="toDate">Filter scores only before specified date.</param>
        /// <param name="onCompleteCallback">The delegate to call when the result is ready</param>
        void RetrieveScores(string tableID, RetrieveScoreHandler onCompleteCallback, bool friendsOnly = false, DateTime? fromDate = null, DateTime? toDate = null);

        /// <summary>
        /// Submit a new score for user into the engine. New score will only replace latest ones.
        /// </summary>
        /// <param name="tableID">Specifies into which score should be replaced.</param>
        /// <param name="score">The player's score to submit.</param>
        /// <param name="onCompleteCallback">The delegate to call when the result is ready</param>
        void SubmitScore(string tableID, int score, SubmitScoreToDBHandler onCompleteCallback);
    }
}
