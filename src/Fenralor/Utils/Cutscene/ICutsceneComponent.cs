namespace Fenralor.Utils.Cutscene
{
    /// <summary>
    /// The interface for cutscene components.
    /// </summary>
    public interface ICutsceneComponent
    {

        /// <summary>
        /// Disables all the cutscene components of this instance.
        /// </summary>
        void Disable();
    }
}
