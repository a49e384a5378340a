/*
 * Acts as the service locator of one entity, living on its GameObject. Awake indexes the
 * serialized services by type and resolves each through Get, then looks up the Entity and
 * activates the held services. It then adds the Entity to the EntityDatabase and calls
 * RegisterLocator on interactor components in this object and its children, inactive ones
 * included. Get searches in order: this component, then the held services, then a configured or
 * concrete local type built here, and finally the global locator. Update, LateUpdate and
 * FixedUpdate forward to held services with the matching interface, and OnDestroy removes the
 * Entity and deactivates each activated service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;

namespace Fenralor.Utils.AI
{
    /// <summary>
    /// Sits on an entity's GameObject and is the entity's service locator. Its configured services
    /// are held (one with a factory is built by it and takes the configured serialized values); any
    /// other local service is built for this entity when asked for; all other services come from
    /// the GlobalServiceLocator. It activates, updates and deactivates the local services, adds its
    /// Entity to the EntityDatabase and hands itself to the ILocatorInteractor components below it.
    /// </summary>
    public class LocalServices : MonoBehaviour, IService, IServiceLocator
    {
        /// <summary>
        /// Configured instances. Null entries are skipped, and when two share a type only the later
        /// one is kept.
        /// </summary>
        [SerializeField]
        private List<ILocalService> services = new List<ILocalService>();

        /// <summary>
        /// Services this locator owns, in the order they were added. A lookup returns the first one
        /// assignable to the asked type.
        /// </summary>
        private readonly List<ILocalService> held = new List<ILocalService>();
        /// <summary>
        /// Ensures OnActivate and OnDeactivate each run at most once per held service.
        /// </summary>
        private readonly HashSet<ILocalService> activated = new HashSet<ILocalService>();
        /// <summary>
        /// Factories set through SetFactory, tried before the global FindFactory.
        /// </summary>
        private readonly Dictionary<Type, Services.Internal.IServiceFactory> factories = new Dictionary<Type, Services.Internal.IServiceFactory>();
        /// <summary>
        /// Configured instances not yet resolved. Get removes an entry when it uses it. The field
        /// is null before Awake, so Get never consults it then.
        /// </summary>
        private Dictionary<Type, ILocalService> configured;
        /// <summary>
        /// True from Awake's activation pass until OnDestroy. While true, a service added through
        /// Get or TrySet is activated at once.
        /// </summary>
        private bool active;
        private Entity entity;

        /// <summary>
        /// Gets the locator of this entity's services.
        /// </summary>
        public IServiceLocator Locator { get { return this; } }

        /// <summary>
        /// Returns a copy, so callers may iterate while services are added.
        /// </summary>
        public IEnumerable<IService> CurrentServices { get { return this.held.Cast<IService>().ToList(); } }

        protected void Awake()
        {
            this.configured = new Dictionary<Type, ILocalService>();
            foreach (var service in this.services.Where(s => s != null))
            {
                this.configured[service.GetType()] = service;
            }
            // Iterates a copy of the keys, because Get removes each entry it resolves.
            foreach (var type in this.configured.Keys.ToList())
            {
                this.Get(type);
            }
            // Runs after the configured services, so a configured Entity is the one used.
            // Otherwise Get builds a new one.
            this.entity = this.Get<Entity>();
            this.active = true;
            // Iterates a copy, since OnActivate may call Get and add to held. Services added that
            // way are activated by Get itself.
            foreach (var service in this.held.ToList())
            {
                this.Activate(service);
            }
            // The Entity is in the database before any interactor component receives the locator.
            GlobalServiceLocator.Instance.Get<EntityDatabase>().Add(this.entity);
            foreach (var interactor in this.GetComponentsInChildren<ILocatorInteractor>(true))
            {
                interactor.RegisterLocator(this);
            }
        }

        protected void Update()
        {
            // A copy, so a service added during this frame's updates is first updated on the next
            // frame.
            foreach (var service in this.held.OfType<IUpdatable>().ToList())
            {
                service.Update();
            }
        }

        protected void LateUpdate()
        {
            foreach (var service in this.held.OfType<ILateUpdatable>().ToList())
            {
                service.LateUpdate();
            }
        }

        protected void FixedUpdate()
        {
            foreach (var service in this.held.OfType<IFixedUpdatable>().ToList())
            {
                service.FixedUpdate();
            }
        }

        protected void OnDestroy()
        {
            GlobalServiceLocator.Instance.Get<EntityDatabase>().Remove(this.entity);
            // Only services that were activated receive OnDeactivate.
            foreach (var service in this.held.Where(this.activated.Contains).ToList())
            {
                service.OnDeactivate();
            }
            this.activated.Clear();
            this.active = false;
        }

        public T Get<T>() where T : IService
        {
            return (T)this.Get(typeof(T));
        }

        public IService Get(Type type)
        {
            // Makes Get<LocalServices>() and Get<IServiceLocator>() return this component.
            if (type.IsInstanceOfType(this))
            {
                return this;
            }
            // An assignable match, so asking for a base type returns the first held subtype.
            var service = this.held.FirstOrDefault(type.IsInstanceOfType);
            if (service != null)
            {
                return service;
            }
            ILocalService configuredService = null;
            // Matched by exact type and consumed, so a configured instance is used at most once.
            if (this.configured != null && this.configured.TryGetValue(type, out configuredService))
            {
                this.configured.Remove(type);
            }
            // A non-local or abstract type with no configured instance comes from the global
            // locator and is not held here.
            if (configuredService == null && (!typeof(ILocalService).IsAssignableFrom(type) || type.IsAbstract))
            {
                return GlobalServiceLocator.Instance.Get(type);
            }
            Services.Internal.IServiceFactory factory;
            this.factories.TryGetValue(type, out factory);
            // Tries this entity's factory first, else the global one, passing this locator. When
            // nothing is constructed, the configured instance is held as it is, or a new one is
            // created, even through a non-public constructor.
            service = (ILocalService)GlobalServiceLocator.Construct(type, factory ?? GlobalServiceLocator.FindFactory(type), this);
            if (service == null)
            {
                service = configuredService ?? (ILocalService)Activator.CreateInstance(type, true);
            }
            else if (configuredService != null)
            {
                // For example, a configured targetTag is copied onto the factory-built
                // PlayerTargetAssistTargetProvider.
                CopySerializedFields(configuredService, service);
            }
            // Added before RegisterLocator, so a lookup of its own type made inside that call
            // finds this instance instead of building another.
            this.held.Add(service);
            var interactor = service as ILocatorInteractor;
            if (interactor != null)
            {
                interactor.RegisterLocator(this);
            }
            // Before Awake's activation pass, activation is left to that pass.
            if (this.active)
            {
                this.Activate(service);
            }
            return service;
        }

        public IService Get(string typeString)
        {
            return this.Get(Reflect.FindType(typeString));
        }

        public bool TrySet(IService instance)
        {
            var service = instance as ILocalService;
            // Rejects non-local services and any whose exact type is already held. Unlike Get,
            // this does not call RegisterLocator.
            if (service == null || this.held.Any(s => s.GetType() == instance.GetType()))
            {
                return false;
            }
            this.held.Add(service);
            if (this.active)
            {
                this.Activate(service);
            }
            return true;
        }

        public void SetFactory(Services.Internal.IServiceFactory factory)
        {
            // Maps each type the factory serves to it. A later factory replaces an earlier one for
            // the same type.
            foreach (var type in GlobalServiceLocator.ServedTypes(factory.GetType()))
            {
                this.factories[type] = factory;
            }
        }

        public bool TryRemove(IService instance)
        {
            var service = instance as ILocalService;
            if (service == null || !this.held.Remove(service))
            {
                return false;
            }
            // OnDeactivate runs only if the service had been activated.
            if (this.activated.Remove(service))
            {
                service.OnDeactivate();
            }
            return true;
        }

        /// <summary>
        /// Gets the held service of the type without building one, or null.
        /// </summary>
        internal T Find<T>() where T : class, ILocalService
        {
            // Unlike Get, this neither builds a service nor falls back to the global locator.
            return this.held.OfType<T>().FirstOrDefault();
        }

        private void Activate(ILocalService service)
        {
            if (this.activated.Add(service))
            {
                service.OnActivate();
            }
        }

        private static void CopySerializedFields(object from, object to)
        {
            // Walks the class chain and reads each level's own fields, so private base fields are
            // copied once each.
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Skips readonly fields and copies public or [SerializeField] fields as they
                    // are, so a reference-typed value such as a list ends up shared by both
                    // objects.
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), true)))
                    {
                        field.SetValue(to, field.GetValue(from));
                    }
                }
            }
        }
    }
}
