/*
 * Builds a PhysicsBumper that parents its collider to the graphic root object from the locator's
 * GraphicService.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;

namespace Game
{
    public class PhysicsBumperFactory : IServiceFactory<PhysicsBumper>
    {
        public PhysicsBumper Construct(IServiceLocator serviceLocator)
        {
            var graphicService = serviceLocator.Get<GraphicService>();

            return new PhysicsBumper(graphicService.RootObject);
        }
    }
}
