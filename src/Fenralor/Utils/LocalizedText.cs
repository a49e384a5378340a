using Fenralor.Utils.Localization;
using UnityEngine.UI;

namespace Fenralor.Utils
{
    /// <summary>
    /// A UI text that shows a StringItem.
    /// </summary>
    public class LocalizedText : Text
    {
        /// <summary>
        /// Shows the item's text with its effect; an empty text for null.
        /// </summary>
        public void UpdateText(StringItem item)
        {
            var value = item == null ? null : item.Value;
            if (value != null && item.TextEffect == StringItem.Effect.ForcedUpper)
            {
                value = value.ToUpperInvariant();
            }
            this.text = value ?? string.Empty;
        }
    }
}
