/*
 * Shows combo messages for the score trackers that just rose. ComboFieldInfo links a tracker type
 * chosen in the inspector to a display field and text. UIElementComboField hides all fields on
 * Awake. DisplayComboInfo snapshots each tracker's value and starts a coroutine that shows every
 * field whose tracker type matches, waits two seconds, then hides the fields it showed unless they
 * were shown again meanwhile.
 */
using Fenralor.Utils;
using Fenralor.Utils.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    [Serializable]
    public class ComboFieldInfo
    {
        /// <summary>
        /// Compared with each tracker's runtime type exactly, so a derived tracker type does not
        /// match.
        /// </summary>
        [SerializeField, TypeDropdown(typeof(IScoreTracker))]
        SerializedType trackerType;

        public UIElement element;

        [SerializeField]
        ComboDisplayField displayField;

        public SerializedString comboText;

        public ComboDisplayField DisplayField { get { return displayField; } }

        public Type TrackerType { get { return trackerType; } }
    }
    public class UIElementComboField : FenralorPrefabSettingBase<UIElementComboField.Data>
    {
        public class Data
        {
            public Data()
            {
            }
        }

        [SerializeField]
        private List<ComboFieldInfo> settings = new List<ComboFieldInfo>();
        
        /// <summary>
        /// Reused between calls and handed to the coroutine by reference.
        /// </summary>
        Dictionary<IScoreTracker, int> cachedTrackerValues = new Dictionary<IScoreTracker, int>();

        public override void SetData(Data data)
        {
        }

        void Awake()
        {
            foreach(ComboFieldInfo s in settings)
            {
                s.DisplayField.Hide();
            }
        }
        public void DisplayComboInfo(IEnumerable<IScoreTracker> trackers)
        {
            // Clearing here does not disturb an earlier coroutine, since each one reads the
            // dictionary only before its first yield.
            this.cachedTrackerValues.Clear();
            if(trackers == null)
            {
                return;
            }
            foreach (IScoreTracker tracker in trackers)
            {
                // Add throws on a tracker that appears twice in the sequence.
                this.cachedTrackerValues.Add(tracker, tracker.Value);
            }
            this.StartCoroutine("DisplayEvent", cachedTrackerValues);
        }
        IEnumerator DisplayEvent(Dictionary<IScoreTracker, int> trackerValues)
        {
            var shownTime = Time.time;
            var shown = new List<ComboDisplayField>();
            foreach (ComboFieldInfo s in settings)
            {
                foreach (var pair in trackerValues)
                {
                    if (pair.Key.GetType() == s.TrackerType)
                    {
                        // If several trackers match one setting, the same field is shown again and
                        // listed twice.
                        s.DisplayField.Show(s.comboText, pair.Value);
                        shown.Add(s.DisplayField);
                    }
                }
            }
            // Yields once per frame until the two-second timer's bool conversion turns false.
            Timer t = new Timer(2.0f);
            while (t)
            {
                yield return null;
            }
            // A field shown again since is left to the later display.
            foreach (ComboDisplayField field in shown.FindAll(f => f.ShownTime <= shownTime))
            {
                field.Hide();
            }
        }
    }
}
