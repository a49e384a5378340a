using Fenralor.Utils.AI;
using Fenralor.Utils.Services;

namespace Game
{
    /// <summary>
    /// Places the camera entity's root as its configuration says: at once, or blending over the configuration's blend time.
    /// </summary>
    public class OnRailsCamera : LocalService, ILocatorInteractor
    {
        private IServiceLocator locator;

        public CameraConfiguration Configuration { get; private set; }

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        public void SetConfiguration(CameraConfiguration configuration)
        {
            throw new System.NotImplementedException();
        }

        public void BlendConfiguration(CameraConfiguration configuration)
        {
            throw new System.NotImplementedException();
        }
    }
}
