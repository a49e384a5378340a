using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fenralor.Utils.Services
{
    /// <summary>
    /// The locator of the services that exist once for the whole game.
    /// A service not yet held is made on its first request: through the factory given by SetFactory,
    /// else through the IServiceFactory class of its type found in the loaded assemblies, else through
    /// its parameterless constructor (a MonoBehaviour service gets a GameObject of its own).
    /// </summary>
    public class GlobalServiceLocator : IServiceLocator
    {
        private static GlobalServiceLocator instance;
        private static Dictionary<Type, Type> factoryTypes;

        private readonly Dictionary<Type, IService> services = new Dictionary<Type, IService>();
        private readonly Dictionary<Type, Internal.IServiceFactory> factories = new Dictionary<Type, Internal.IServiceFactory>();

        /// <summary>
        /// Gets the one instance of the global locator.
        /// </summary>
        public static GlobalServiceLocator Instance
        {
            get { return instance ?? (instance = new GlobalServiceLocator()); }
        }

        /// <summary>
        /// Gets the currently active services.
        /// </summary>
        public IEnumerable<IService> CurrentServices { get { return this.services.Values.Distinct().ToList(); } }

        public T Get<T>() where T : IService
        {
            return (T)this.Get(typeof(T));
        }

        public IService Get(Type type)
        {
            IService service;
            if (this.services.TryGetValue(type, out service))
            {
                return service;
            }
            Internal.IServiceFactory factory;
            this.factories.TryGetValue(type, out factory);
            service = Construct(type, factory ?? FindFactory(type), this);
            if (service == null && typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                var gameObject = new GameObject(type.Name);
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                service = (IService)gameObject.AddComponent(type);
            }
            else if (service == null)
            {
                service = (IService)Activator.CreateInstance(type, true);
            }
            this.services[type] = service;
            return service;
        }

        public IService Get(string typeString)
        {
            return this.Get(Reflect.FindType(typeString));
        }

        public bool TrySet(IService instance)
        {
            return this.TrySet(instance.GetType(), instance);
        }

        /// <summary>
        /// Tries to serve the instance as a service of type T.
        /// </summary>
        public bool TrySet<T>(T instance) where T : IService
        {
            return this.TrySet(typeof(T), instance);
        }

        public void SetFactory(Internal.IServiceFactory factory)
        {
            foreach (var type in ServedTypes(factory.GetType()))
            {
                this.factories[type] = factory;
            }
        }

        public bool TryRemove(IService instance)
        {
            var keys = this.services.Where(pair => ReferenceEquals(pair.Value, instance)).Select(pair => pair.Key).ToList();
            foreach (var key in keys)
            {
                this.services.Remove(key);
            }
            return keys.Count > 0;
        }

        /// <summary>
        /// Forgets every service, so that a reloaded scene starts with fresh ones; the GameObjects
        /// of MonoBehaviour services, kept across scene loads, are destroyed.
        /// </summary>
        public void Reset()
        {
            foreach (var behaviour in this.services.Values.OfType<MonoBehaviour>().Where(b => b))
            {
                UnityEngine.Object.Destroy(behaviour.gameObject);
            }
            this.services.Clear();
        }

        private bool TrySet(Type type, IService instance)
        {
            IService held;
            if (this.services.TryGetValue(type, out held) && held != null && !held.Equals(null))
            {
                return false;
            }
            this.services[type] = instance;
            return true;
        }

        /// <summary>
        /// Finds the factory class that serves the type in the loaded assemblies, and makes one.
        /// </summary>
        internal static Internal.IServiceFactory FindFactory(Type type)
        {
            if (factoryTypes == null)
            {
                var found = new Dictionary<Type, Type>();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (var candidate in Reflect.LoadableTypes(assembly))
                    {
                        if (candidate.IsClass && !candidate.IsAbstract && typeof(Internal.IServiceFactory).IsAssignableFrom(candidate))
                        {
                            foreach (var served in ServedTypes(candidate))
                            {
                                found[served] = candidate;
                            }
                        }
                    }
                }
                factoryTypes = found;
            }
            Type factoryType;
            return factoryTypes.TryGetValue(type, out factoryType) ? (Internal.IServiceFactory)Activator.CreateInstance(factoryType) : null;
        }

        /// <summary>
        /// Builds a service of the type through the factory, or returns null when there is no factory.
        /// </summary>
        internal static IService Construct(Type type, Internal.IServiceFactory factory, IServiceLocator locator)
        {
            if (factory == null)
            {
                return null;
            }
            var construct = typeof(IServiceFactory<>).MakeGenericType(type).GetMethod("Construct");
            return (IService)construct.Invoke(factory, new object[] { locator });
        }

        internal static IEnumerable<Type> ServedTypes(Type factoryType)
        {
            return factoryType.GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IServiceFactory<>))
                .Select(i => i.GetGenericArguments()[0]);
        }
    }
}
