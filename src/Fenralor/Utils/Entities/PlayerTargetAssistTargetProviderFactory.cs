/*
 * Builds the target-assist provider by resolving its five dependencies from the service locator
 * and passing them to the constructor. All of them must be resolvable at that point, since the
 * constructor immediately asks the entity database for a camera filter.
 */
using System;
using Game;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Serializable = UnityEngine.SerializeField;

namespace Fenralor.Utils.Entities
{
    public class PlayerTargetAssistTargetProviderFactory : IServiceFactory<PlayerTargetAssistTargetProvider>
    {
        public PlayerTargetAssistTargetProvider Construct(IServiceLocator serviceLocator)
        {
            var graphicService = serviceLocator.Get<GraphicService>();
            var databaseService = serviceLocator.Get<EntityDatabase>();
            var inputService = serviceLocator.Get<GlobalInputService>();
            var animatorService = serviceLocator.Get<AnimatorService>();
            var inputMapping = serviceLocator.Get<InputMappingService>();
            
            return new PlayerTargetAssistTargetProvider(graphicService, databaseService, inputService, animatorService, inputMapping);
        }
    }
}
