/*
 * Counts the displayed score toward the latest target and shows a "+delta" label for two seconds
 * on each positive increase. The shown count lives in a static field shared by all instances and
 * kept while the program runs, so a newly created field resumes from the last shown value. SetData
 * ignores its data.
 */
using Fenralor.Utils;
using Fenralor.Utils.Localization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class UIElementScoreField : FenralorPrefabSettingBase<UIElementScoreField.Data>
    {
        public class Data
        {
            public Data()
            {
            }
        }
        /// <summary>
        /// Shared by every instance, and is what Awake and Update read and write as the on-screen
        /// value.
        /// </summary>
        static int cachedDisplayScore = 0;

        [SerializeField]
        private UIElement currentScoreField;

        [SerializeField]
        private UIElement deltaScoreField;

        private UIElementTextSetting scoreFieldText;
        private UIElementTextSetting deltaFieldText;

        private UIElementTextSetting ScoreFieldText
        {
            get
            {
                return scoreFieldText = scoreFieldText ?? currentScoreField.Get<UIElementTextSetting>();
            }
        }
        private UIElementTextSetting DeltaFieldText
        {
            get
            {
                return deltaFieldText = deltaFieldText ?? deltaScoreField.Get<UIElementTextSetting>();
            }
        }

        int targetDisplayScore;

        /// <summary>
        /// The count advances by at most 1250 points per second.
        /// </summary>
        readonly float maxDelta = 1250.0f;

        public override void SetData(Data data)
        {
        }

        void Awake()
        {
            // Starting the target at the shared value keeps a new field from counting anywhere
            // before DisplayScore is called.
            this.targetDisplayScore = cachedDisplayScore;

            this.DeltaFieldText.gameObject.SetActive(false);
        }
        public void DisplayScore(int score)
        {
            this.targetDisplayScore = score;
        }
        public void DisplayDelta(int delta)
        {
            // Zero or negative deltas show no label.
            if (delta <= 0)
            {
                return;
            }
            this.StopCoroutine("AnimateDisplayDelta");
            this.StartCoroutine("AnimateDisplayDelta", delta);
        }
        public void Update()
        {
            // Example: shown 1000, target 2000, deltaTime 0.02 gives a step of 25, so the count
            // becomes 1025. CeilToInt rounds partial steps up.
            cachedDisplayScore = Mathf.CeilToInt(Mathf.MoveTowards(cachedDisplayScore, this.targetDisplayScore, maxDelta * Time.deltaTime));
            // Drops are not animated: a target below the shown value is snapped to at once.
            if (this.targetDisplayScore < cachedDisplayScore)
            {
                cachedDisplayScore = this.targetDisplayScore;
            }
            // "n0" formats the number with group separators and no decimals, using the current
            // culture.
            this.ScoreFieldText.SetData(new UnlocalizedStringItem(cachedDisplayScore.ToString("n0")));
        }
        IEnumerator AnimateDisplayDelta(int delta)
        {
            // Turning the label and its element off and on again makes anything that reacts to
            // being enabled start over for each new delta.
            this.DeltaFieldText.gameObject.SetActive(false);
            this.DeltaFieldText.gameObject.SetActive(true);
            this.deltaScoreField.gameObject.SetActive(false);
            this.deltaScoreField.gameObject.SetActive(true);
            this.DeltaFieldText.SetData(new UnlocalizedStringItem("+" + delta.ToString("n0"))
            { TextEffect = StringItem.Effect.ForcedUpper });

            // A new delta restarts this coroutine, which also restarts the two-second display.
            Timer t = new Timer(2.0f);
            while (t)
            {
                yield return null;
            }
            this.DeltaFieldText.gameObject.SetActive(false);
        }
    }
}
