/*
 * Assembles a HitFXSpawnerService from the graphic root object, the LocalServices GameObject, the
 * SpawnService and the entity's CombatHandlingService. Everything but SpawnService comes from the
 * passed locator; SpawnService is taken from the GlobalServiceLocator singleton.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using Fenralor.Utils.Entities;

namespace Game
{
    public class HitFXServiceFactory : IServiceFactory<HitFXSpawnerService>
    {
        public HitFXSpawnerService Construct(IServiceLocator serviceLocator)
        {
            var localServices = serviceLocator.Get<LocalServices>();
            var spawnService = GlobalServiceLocator.Instance.Get<SpawnService>();
            var combatHandling = serviceLocator.Get<CombatHandlingService>();
            var graphicService = serviceLocator.Get<GraphicService>();

            return new HitFXSpawnerService(graphicService.RootObject, localServices.gameObject, spawnService, combatHandling);
        }
    }
}
