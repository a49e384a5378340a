using System;
using Fenralor.GameLocalizer;
using UnityEngine;

namespace Fenralor.Utils.Localization
{
    /// <summary>
    /// A text to show, with the effect to show it with.
    /// </summary>
    [Serializable]
    public class StringItem : LocalizedItem<string>
    {
        /// <summary>
        /// How the text is shown.
        /// </summary>
        public enum Effect
        {
            None,
            ForcedUpper,
        }

        [SerializeField] private string text = string.Empty;
        [SerializeField] private Effect textEffect;

        public StringItem()
        {
        }

        public StringItem(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Value { get { return this.text; } }

        /// <summary>
        /// Gets or sets the effect the text is shown with.
        /// </summary>
        public Effect TextEffect
        {
            get { return this.textEffect; }
            set { this.textEffect = value; }
        }
    }
}
