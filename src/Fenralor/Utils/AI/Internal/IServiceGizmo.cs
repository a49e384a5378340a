using Fenralor.Utils.Services;

namespace Fenralor.Utils.AI.Internal
{
    /// <summary>
    /// Interface containing a method to render gizmos in the scene.
    /// </summary>
    public interface IServiceGizmo
    {
        /// <summary>
        /// Called to draw gismos.
        /// </summary>
        /// <param name="topic"></param>
        void Show(object topic);
    }
}
