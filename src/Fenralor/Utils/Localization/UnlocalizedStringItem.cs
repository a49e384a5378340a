namespace Fenralor.Utils.Localization
{
    /// <summary>
    /// A text shown as it is given, in every language.
    /// </summary>
    public class UnlocalizedStringItem : StringItem
    {
        public UnlocalizedStringItem(string text) : base(text)
        {
        }
    }
}
