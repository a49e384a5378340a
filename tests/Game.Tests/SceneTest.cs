using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of the tests: each starts on a fresh stand-in player with no global services.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected SceneTest()
        {
            Host.Reset();
            GlobalServiceLocator.Instance.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
            GlobalServiceLocator.Instance.Reset();
        }

        protected static T Global<T>() where T : IService
        {
            return GlobalServiceLocator.Instance.Get<T>();
        }

        /// <summary>
        /// Fills serialized fields as a scene does; the json may use ' for ".
        /// </summary>
        protected static T Configure<T>(T target, string json)
        {
            JsonUtility.FromJsonOverwrite(json.Replace('\'', '"'), target);
            return target;
        }

        /// <summary>
        /// An entity with the tags, to be configured into LocalServices.
        /// </summary>
        protected static Entity Tagged(params string[] tags)
        {
            var entity = new Entity();
            Host.SetField(entity, "tags", new List<string>(tags));
            return entity;
        }

        // A configured service as the scene's serializer makes it: no constructor run.
        protected static T Unbuilt<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

        protected static HealthService Health(int points)
        {
            return Configure(new HealthService(), "{'healthPoints':" + points + "}");
        }

        /// <summary>
        /// Builds an entity as a scene does: LocalServices configured with the services on an
        /// inactive GameObject (with the extra components), then activated.
        /// </summary>
        protected static LocalServices Spawn(string name, ILocalService[] services, params Type[] components)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            foreach (var component in components)
            {
                gameObject.AddComponent(component);
            }
            var localServices = gameObject.AddComponent<LocalServices>();
            Host.SetField(localServices, "services", new List<ILocalService>(services));
            gameObject.SetActive(true);
            return localServices;
        }

        protected static void Step(int frames = 1, float deltaTime = 1f / 60f)
        {
            for (var i = 0; i < frames; i++)
            {
                Host.Step(deltaTime);
            }
        }
    }
}
