namespace Fenralor.Utils
{
    /// <summary>
    /// A button click delegate.
    /// </summary>
    public delegate void OnClickCallback();
    /// <summary>
    /// A button  pointer down delegate.
    /// </summary>
    public delegate void OnPointerDownCallback();
    /// <summary>
    /// A button pointer up  delegate.
    /// </summary>
    public delegate void OnPointerUpCallback();

    /// <summary>
    /// Simple enum to identify a button.
    /// </summary>
    public enum UIAudioType
    {
        /// <summary>
        /// Button general
        /// </summary>
        ButtonGeneric,
        /// <summary>
        /// Button confirm
        /// </summary>
        ButtonConfirm,
        /// <summary>
        /// Button cancel
        /// </summary>
        ButtonCancel,
        /// <summary>
        /// Button claim
        /// </summary>
        ButtonClaim,
        /// <summary>
        /// Select item in popup that requires selection
        /// </summary>
        SwipeSelect,
        /// <summary>
        /// Objective updated
        /// </summary>
        ObjectiveUpdated,
        /// <summary>
        /// Objective Completed
        /// </summary>
        ObjectiveCompleted,
        /// <summary>
        /// Error
        /// </summary>
        Error,
    }
}
