/*
 * Lists the countries the localizer can tell apart, as a plain enum whose members take implicit
 * integer values from zero in declaration order.
 */
namespace Fenralor.GameLocalizer
{
    /// <summary>
    /// Countries supported by the localizer.
    /// </summary>
    public enum Country
    {
        /// <summary>
        /// Unknown is zero, so it is what default(Country) and any unset Country field hold.
        /// </summary>
        Unknown,
        USA,
        HongKong,
        Belgium,
        Germany,
        Brazil,
        Russia,
        Spain,
        Thailand,
        Hungary,
        Japan,
        Netherlands,
        Greece,
        Finland,
        Italy,
        LatinAmerica,
        Denmark,
        CzechRepublic,
        Korea,
        Romania,
        Norway,
        Sweden,
        Poland,
        Turkey,
        Australia,
        Taiwan,
        Mexico,
        NewZealand,
        GreatBritain,
        France,
        Portugal,
        India,
        China,
    }
}
