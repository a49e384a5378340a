/*
 * Builds a SpawnPrefabOnAnimEventService from the LocalServices GameObject, the global
 * SpawnService and every MecanimAnimationEvents component on the graphic root or its children.
 * GetComponentsInChildren skips inactive objects by default.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;
using UnityEngine;

namespace Game
{
    public class PrefabSpawnOnAnimEventServiceFactory : IServiceFactory<SpawnPrefabOnAnimEventService>
    {
        public SpawnPrefabOnAnimEventService Construct(IServiceLocator serviceLocator)
        {
            var localServices = serviceLocator.Get<LocalServices>();
            var spawnService = GlobalServiceLocator.Instance.Get<SpawnService>();
            var graphicService = serviceLocator.Get<GraphicService>();

            return new SpawnPrefabOnAnimEventService(localServices.gameObject, spawnService, graphicService.RootObject.GetComponentsInChildren<MecanimAnimationEvents>());
        }
    }
}
