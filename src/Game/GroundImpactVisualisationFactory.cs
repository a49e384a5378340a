/*
 * Assembles a GroundImpactVisualisationService from the graphic root object, the LocalServices
 * GameObject and the SpawnService. LocalServices and GraphicService come from the passed locator,
 * while SpawnService is fetched from the GlobalServiceLocator singleton instead.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using Fenralor.Utils.Entities;

namespace Game
{
    public class GroundImpactVisualisationFactory : IServiceFactory<GroundImpactVisualisationService>
    {
        public GroundImpactVisualisationService Construct(IServiceLocator serviceLocator)
        {
            var localServices = serviceLocator.Get<LocalServices>();
            var spawnService = GlobalServiceLocator.Instance.Get<SpawnService>();
            var graphicService = serviceLocator.Get<GraphicService>();

            return new GroundImpactVisualisationService(graphicService.RootObject, localServices.gameObject, spawnService);
        }
    }
}
