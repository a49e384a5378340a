namespace Fenralor.GameLocalizer
{
    /// <summary>
    /// An interface used for a more generic handling.
    /// </summary>
    public interface IHandle
    {
        /// <summary>
        /// Determines whether this handle is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool isValid { get; }

        /// <summary>
        /// Determines whether this handle has an error.
        /// </summary>
        /// <value><c>true</c> if this instance has error; otherwise, <c>false</c>.</value>
        bool hasError { get; }

        /// <summary>
        /// Gets the error of this handle.
        /// </summary>
        /// <value>The error.</value>
        string error { get; }

        /// <summary>
        /// Sets the error of this handle.
        /// </summary>
        /// <param name="error">Error.</param>
        void SetError (string error);
    }
}
