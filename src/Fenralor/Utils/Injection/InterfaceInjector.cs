using Fenralor.Utils.AI;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.Injection
{
    /// <summary>
    /// Hands what it carries to the components of a GameObject that ask for it: the service
    /// locator to ILocatorInteractors (those of an entity get the entity's own locator) and
    /// itself to IInjectorInteractors.
    /// </summary>
    public class InterfaceInjector
    {
        private readonly IServiceLocator locator;

        public InterfaceInjector(IServiceLocator locator)
        {
            this.locator = locator;
        }

        /// <summary>
        /// Injects the components of the GameObject and of its children.
        /// </summary>
        public void Inject(GameObject gameObject)
        {
            foreach (var component in gameObject.GetComponentsInChildren<Component>(true))
            {
                var locatorInteractor = component as ILocatorInteractor;
                if (locatorInteractor != null)
                {
                    locatorInteractor.RegisterLocator(this.LocatorFor(component.transform));
                }
                var injectorInteractor = component as IInjectorInteractor;
                if (injectorInteractor != null)
                {
                    injectorInteractor.RegisterInjector(this);
                }
            }
        }

        private IServiceLocator LocatorFor(Transform transform)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var localServices = t.GetComponent<LocalServices>();
                if (localServices != null)
                {
                    return localServices.Locator;
                }
            }
            return this.locator;
        }
    }
}
