using Fenralor.Utils.Localization;

namespace Fenralor.Utils
{
    /// <summary>
    /// Shows a text in its LocalizedText (a SerializedString converts to its StringItem).
    /// </summary>
    public class UIElementTextSetting : FenralorPrefabSettingBase<StringItem>
    {
        [UnityEngine.SerializeField] private LocalizedText text;

        public override void SetData(StringItem data)
        {
            this.text.UpdateText(data);
        }
    }
}
