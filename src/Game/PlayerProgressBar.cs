/*
 * Animates an Image's fill amount toward values passed to SetProgress. Each change restarts a
 * named 0.1-second lerp coroutine, and OnDisable stops it.
 */
using System.Collections;
using System.Collections.Generic;
using Fenralor.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class PlayerProgressBar : MonoBehaviour
    {
        [SerializeField]
        Image healthImage;

        float cachedProgress;

        /// <summary>
        /// The lerp begins at the image's current fill amount and finishes with an exact set to the
        /// target after the timer ends.
        /// </summary>
        IEnumerator LerpProgress(float targetProgress)
        {
            float startProgress = this.healthImage.fillAmount;

            Timer t = new Timer(0.1f);
            while (t)
            {
                float progress = Mathf.Lerp(startProgress, targetProgress, t.progress);
                SetFillAmount(progress);
                yield return null;
            }
            SetFillAmount(targetProgress);
        }

        void OnDisable()
        {
            this.StopCoroutine("LerpProgress");
        }
        public void SetProgress(float healthProgress)
        {
            // Snapping to the previous target first means an interrupted lerp restarts from that
            // target, because LerpProgress reads fillAmount as its start.
            this.SetFillAmount(this.cachedProgress);
            if (cachedProgress != healthProgress)
            {
                this.StopCoroutine("LerpProgress");
                // This string form of StartCoroutine passes healthProgress as the coroutine's one
                // argument, and it is what lets StopCoroutine stop the coroutine by name.
                this.StartCoroutine("LerpProgress", healthProgress);
                cachedProgress = healthProgress;
            }
        }

        void SetFillAmount(float progress)
        {
            this.healthImage.fillAmount = progress;
        }
    }
}
