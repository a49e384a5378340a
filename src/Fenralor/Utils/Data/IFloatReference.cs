namespace Fenralor.Utils.Data
{
    /// <summary>
    /// Common interface for mutable and immutable float references.
    /// </summary>
    public interface IFloatReference
    {
        /// <summary>
        /// Gets the value of this reference.
        /// </summary>
        /// <value>The value of this reference.</value>
        float Value { get; }
    }
}
