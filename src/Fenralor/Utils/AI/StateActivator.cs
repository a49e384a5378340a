using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// The behaviour machine of an entity, a component beside its LocalServices: its states are
    /// Actions and its links are guarded by Rules. Before a state and the rules of its links are
    /// activated they get the entity's locator and event channel; each frame the active ones that
    /// are IUpdatable are updated.
    /// </summary>
    public class StateActivator : NodesMachine, ILocatorInteractor
    {
        private IServiceLocator locator;

        public void RegisterLocator(IServiceLocator locator)
        {
            this.locator = locator;
        }

        protected override void Update()
        {
            foreach (var updatable in this.ActiveNodes.SelectMany(Parts).OfType<IUpdatable>().ToList())
            {
                updatable.Update();
            }
            base.Update();
        }

        protected override void PrepareNode(Node node)
        {
            var channel = this.locator.Get<Entity>().CommunicationChannel;
            foreach (var part in Parts(node))
            {
                var locatorInteractor = part as ILocatorInteractor;
                if (locatorInteractor != null)
                {
                    locatorInteractor.RegisterLocator(this.locator);
                }
                var communicant = part as ICommunicant;
                if (communicant != null)
                {
                    communicant.RegisterCommunicationChannel(channel);
                }
            }
        }

        /// <summary>
        /// Gets the node and the conditions of its links.
        /// </summary>
        private static IEnumerable<object> Parts(Node node)
        {
            return node.Links.SelectMany(l => l.Conditions).Cast<object>().Prepend(node);
        }
    }
}
