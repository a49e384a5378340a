namespace Fenralor.GameLocalizer
{
    /// <summary>
    /// A common interface for localized items.
    /// </summary>
    public interface LocalizedItem<T>
    {
        /// <summary>
        /// Gets the value of this localized item.
        /// </summary>
        /// <value>The value.</value>
        T Value { get; }
    }
}
