/*
 * Shows the score on a UIElementScoreField. On enable it subscribes to score increases and shows
 * the currently tracked score, and on disable it unsubscribes. Each increase forwards the new
 * total and the delta, and forwards the trackers as combo info when a combo field exists.
 */
using Fenralor.Utils;
using Fenralor.Utils.Services;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class ScoreDisplay : MonoBehaviour
    {

        [SerializeField]
        private UIElement scoreDisplay;
        private UIElementScoreField scoreField;

        private UIElementScoreField ScoreField
        {
            get
            {
                // The field is looked up on first use and then kept.
                return scoreField = scoreField ?? scoreDisplay.Get<UIElementScoreField>();
            }
        }

        private ScoreAggregationService scoreAggregation;

        void OnEnable()
        {
            this.scoreAggregation = GlobalServiceLocator.Instance.Get<ScoreAggregationService>();
            // Paired with the removal in OnDisable so that re-enabling does not add a second
            // handler.
            this.scoreAggregation.ScoreIncreasedEvent += this.OnScoreIncreased;

            ScoreTrackingService scoreTrackingService = GlobalServiceLocator.Instance.Get<ScoreTrackingService>();
            this.ScoreField.DisplayScore(scoreTrackingService.Score.Value);
        }
        void OnDisable()
        {
            this.scoreAggregation.ScoreIncreasedEvent -= this.OnScoreIncreased;
        }
        void OnScoreIncreased(int score, int delta, IEnumerable<IScoreTracker> trackers)
        {
            this.ScoreField.DisplayScore(score);
            this.ScoreField.DisplayDelta(delta);
            // The combo field is optional. It is looked up on each increase and skipped when
            // absent.
            var comboField = this.scoreDisplay.Get<UIElementComboField>();
            if (comboField != null)
            {
                comboField.DisplayComboInfo(trackers);
            }
        }
    }
}
