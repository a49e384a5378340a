namespace Fenralor.Utils
{
    /// <summary>
    /// Common interface for a validator.
    /// </summary>
    public interface IValidator
	{
        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; }
	}
}
