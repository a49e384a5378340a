/*
 * Switches a mission tile between a locked and an unlocked look. When locked, the lock icon shows,
 * the medal hides, and the title and image group drop to 0.3 alpha. When unlocked, these are
 * reversed and the alpha returns to 1.
 */
using Fenralor.Utils;
using UnityEngine;
using UnityEngine.UI;


namespace Game
{
    public class MissionLockerSetting : FenralorPrefabSettingBase
    {
        public Image Lock;
        public LocalizedText LevelTitle;
        public LocalizedText Medal;
        public CanvasGroup ImageCanvasGroup;

        private enum Mode
        {
            Locked,
            Unlocked,
        }

        public void LockMission()
        {
            this.switchMode(Mode.Locked);
        }
        public void UnLockMission()
        {
            this.switchMode(Mode.Unlocked);
        }

        /// <summary>
        /// Each mode sets all four widgets, so repeated calls in any order always leave a
        /// consistent look.
        /// </summary>
        private void switchMode(Mode mode)
        {
            switch (mode)
            {
                case Mode.Locked:
                    this.Lock.enabled = true;
                    this.LevelTitle.color = new Color(255.0f, 255.0f, 255.0f, 0.3f);
                    this.Medal.enabled = false;
                    this.ImageCanvasGroup.alpha = 0.3f;
                    break;

                case Mode.Unlocked:
                    this.Lock.enabled = false;
                    this.LevelTitle.color = new Color(255.0f, 255.0f, 255.0f, 1.0f);
                    this.Medal.enabled = true;
                    this.ImageCanvasGroup.alpha = 1.0f;
                    break;

                default:
                    break;
            }
        }
    }
}
