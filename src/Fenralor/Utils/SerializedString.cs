using System;
using Fenralor.Utils.Localization;

namespace Fenralor.Utils
{
    /// <summary>
    /// A text set in the inspector.
    /// </summary>
    [Serializable]
    public class SerializedString
    {
        /// <summary>
        /// The text; its Value is what is shown.
        /// </summary>
        public StringItem value = new StringItem();

        public static implicit operator StringItem(SerializedString serializedString)
        {
            return serializedString == null ? null : serializedString.value;
        }
    }
}
