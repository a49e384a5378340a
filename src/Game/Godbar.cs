/*
 * Abstract base that animates a GodsProgressSetting bar toward a value that subclasses supply
 * through Progress. OnEnable looks up the setting and snaps the bar to the value. Update restarts
 * a short lerp coroutine whenever the value changes, and the lerp starts from what the bar
 * currently shows.
 */
using System.Collections;
using Fenralor.Utils;
using UnityEngine;

namespace Game
{
    public abstract class Godbar : MonoBehaviour
    {
        [SerializeField] private UIElement progress;

        protected abstract float Progress { get; }

        /// <summary>
        /// Starts at 0, so the first Update with a non-zero Progress starts a lerp even after
        /// OnEnable has already snapped the bar.
        /// </summary>
        private float cachedProgress;
        private GodsProgressSetting progressData;

        private void OnEnable()
        {
            progressData = progress.Get<GodsProgressSetting>();
            SetFillAmount(Progress);
        }

        protected void Update()
        {
            if (!Mathf.Approximately(cachedProgress, Progress))
            {
                // Stopping by name before starting means only one lerp runs, and a change mid-lerp
                // restarts it from the bar's current value.
                StopCoroutine("LerpProgress");
                StartCoroutine("LerpProgress");
                cachedProgress = Progress;
            }
        }

        private IEnumerator LerpProgress()
        {
            // Starting from the displayed value instead of the old target lets an interrupted lerp
            // continue without a jump.
            float startProgress = progressData.CurrentProgress;

            Timer t = new Timer(0.1f);
            while (t)
            {
                // Progress is read each frame, so the lerp follows a target that moves while it
                // runs.
                float progress = Mathf.Lerp(startProgress, Progress, t.progress);
                SetFillAmount(progress);
                yield return null;
            }

            // Once the timer ends, the bar is set to the exact current Progress whatever the last
            // interpolated frame showed.
            SetFillAmount(Progress);
        }

        private void SetFillAmount(float progress)
        {
            progressData.SetProgress(progress);
        }
    }
}
