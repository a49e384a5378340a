using Fenralor.Utils.Localization;
using UnityEngine;

namespace Fenralor.Utils
{
    /// <summary>
    /// Shows a combo: its text and its value.
    /// </summary>
    public class ComboDisplayField : MonoBehaviour
    {
        [SerializeField] private LocalizedText comboText;
        [SerializeField] private LocalizedText valueText;

        /// <summary>
        /// Gets the time it was last shown.
        /// </summary>
        public float ShownTime { get; private set; }

        public void Show(StringItem text, int value)
        {
            this.ShownTime = Time.time;
            this.gameObject.SetActive(true);
            this.comboText.UpdateText(text);
            this.valueText.UpdateText(new UnlocalizedStringItem(value.ToString("n0")));
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
