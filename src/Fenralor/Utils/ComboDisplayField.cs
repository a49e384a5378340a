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

        public void Show(StringItem text, int value)
        {
            this.gameObject.SetActive(true);
            if (this.comboText != null)
            {
                this.comboText.UpdateText(text);
            }
            if (this.valueText != null)
            {
                this.valueText.UpdateText(new UnlocalizedStringItem(value.ToString("n0")));
            }
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
