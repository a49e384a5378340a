namespace SLinq
{
    /// <summary>
    /// Interface containing a weight value
    /// </summary>
	public interface IWeighted
	{
        /// <summary>
        /// Gets the weight value
        /// </summary>
        float Weight { get; }
	}
}
