namespace Fenralor.Utils
{
    /// <summary>
    /// A method to be called when rendering gizmos.
    /// </summary>
    public interface IGizmo
    {
        /// <summary>
        /// Called when rendering gizmos.
        /// </summary>
        void OnDrawGizmo();
    }
}
