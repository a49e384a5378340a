/*
 * Lists the languages the localizer can tell apart, with implicit integer values counting from
 * zero in declaration order.
 */
namespace Fenralor.GameLocalizer
{
    /// <summary>
    /// Languages supported by the localizer.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Unknown is zero, so default(Language) yields it.
        /// </summary>
        Unknown,
        Chinese,
        Dutch,
        English,
        French,
        German,
        Portuguese,
        Russian,
        Spanish,
        Thai,
        Hungarian,
        Japanese,
        Greek,
        Finnish,
        Italian,
        Danish,
        Czech,
        Korean,
        Romanian,
        Norwegian,
        Swedish,
        Polish,
        Turkish,
        Galician,
        Base,
    }
}
