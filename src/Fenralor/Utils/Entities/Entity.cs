using System.Collections.Generic;
using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.Entities
{
    /// <summary>
    /// The entity an object of the game is: its tags and its services.
    /// </summary>
    public class Entity : LocalService, ILocatorInteractor
    {
        [SerializeField, WeakResource(typeof(EntityTag))]
        private List<string> tags = new List<string>();

        private readonly EventDispatcher communicationChannel = new EventDispatcher("Entity");

        /// <summary>
        /// Gets the locator of the entity's services.
        /// </summary>
        public IServiceLocator Services { get; private set; }

        /// <summary>
        /// Gets the entity's own event channel.
        /// </summary>
        public IEventDispatcher CommunicationChannel { get { return this.communicationChannel; } }

        /// <summary>
        /// Gets the entity's tags: resource paths such as "Tags/Player".
        /// </summary>
        public IEnumerable<string> Tags { get { return this.tags; } }

        public void RegisterLocator(IServiceLocator locator)
        {
            this.Services = locator;
        }
    }
}
