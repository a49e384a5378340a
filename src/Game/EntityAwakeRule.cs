/*
 * Passes whenever the entity's path service reports the end of its path reached; it is checked on
 * every read and does not latch.
 */
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;

namespace Game
{
    public class EntityAwakeRule : Rule, ILocatorInteractor
    {
        private EntityPathService pathService;

        public override bool Valid => pathService.HasReachedEnd();

        public void RegisterLocator(IServiceLocator locator)
        {
            pathService = locator.Get<EntityPathService>();
        }
        
    }
}
