/*
 * Sets a localized text field once at Start. It uses the first override whose platform matches the
 * running one and falls back to defaultText when none matches.
 */
using Fenralor.Utils;
using Fenralor.Utils.Platforms;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class PlatformSpecificText : MonoBehaviour
    {
        [Serializable]
        public class PlatformString
        {
            [SerializeField]
            public Platform platform;
            [SerializeField]
            public SerializedString text;
        }

        [SerializeField]
        LocalizedText textField;

        [SerializeField]
        SerializedString defaultText;

        [SerializeField]
        List<PlatformString> platformOverrides;

        void Start()
        {
            // List order decides precedence: the first matching entry wins, and the return skips
            // the default.
            foreach (PlatformString s in this.platformOverrides)
            {
                if (PlatformIdentifier.Is(s.platform))
                {
                    textField.UpdateText(s.text.value);
                    return;
                }
            }
            textField.UpdateText(this.defaultText.value);
        }
    }
}
