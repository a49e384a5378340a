/*
 * Builds a RespawnMonitoringService from the locator's EntityDatabase and GlobalEvents, passing
 * the database first as the constructor expects.
 */
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using Fenralor.Utils.Services.Internal;
using Fenralor.Utils;

namespace Game {

    public class RespawnMonitoringServiceFactory : IServiceFactory<RespawnMonitoringService> {
        public RespawnMonitoringService Construct(IServiceLocator serviceLocator) {
            var globalEvents = serviceLocator.Get<GlobalEvents>();
            var entityDatabase = serviceLocator.Get<EntityDatabase>();

            return new RespawnMonitoringService(entityDatabase, globalEvents);
        }
    }
}
