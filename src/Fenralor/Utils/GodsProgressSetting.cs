/*
 * Drives a two-part fill bar from one normalized progress value. The stretch image fills over the
 * first part of the range and the tip image fills over the last tipPercentage of it. Serialized
 * Data is clamped when read and reaches SetProgress through SetData, which ignores values equal to
 * the one already shown.
 */
using Fenralor.Utils.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace Fenralor.Utils
{
    public class GodsProgressSetting : FenralorPrefabSettingBase<GodsProgressSetting.Data>
    {
        public class Data
        {
            [DataTag("normalized")]
            [SerializeField]
            float progress = 1.0f;

            public Data()
            {
                this.progress = 1.0f;
            }
            public Data(float progress)
            {
                this.progress = progress;
            }
            /// <summary>
            /// Clamping on read means a stored value outside 0..1 shows as an empty or a full bar.
            /// </summary>
            public float Progress { get { return Mathf.Clamp01(this.progress); } }
        }
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            TopToBottom = 2,
            BottomToTop = 3
        }

        [SerializeField] Image tip;
        [SerializeField] Image stretch;
        [SerializeField] float tipPercentage = 0.15f;

        /// <summary>
        /// Starts at -1, which no clamped input can equal, so the first SetProgress call always
        /// updates both images.
        /// </summary>
        float currentProgress = -1.0f;

        public float CurrentProgress { get { return this.currentProgress; } }

        public void SetProgress(float progress)
        {
            progress = Mathf.Clamp01(progress);
            if (progress == this.currentProgress)
            {
                return;
            }
            this.currentProgress = progress;

            // Worked example with tipPercentage 0.15, giving a threshold of 0.85: progress 0.425
            // gives stretch 0.5 and tip 0, while progress 0.925 gives stretch 1 after clamping and
            // tip 0.075 / 0.15 = 0.5.
            float stretchThreshold = 1.0f - this.tipPercentage;
            this.tip.fillAmount = Mathf.Clamp01((progress - stretchThreshold) / this.tipPercentage);
            this.stretch.fillAmount = Mathf.Clamp01(progress / stretchThreshold);
        }
        public override void SetData(Data data)
        {
            this.SetProgress(data.Progress);
        }
    }
}
