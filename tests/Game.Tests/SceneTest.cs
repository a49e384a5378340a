using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Fenralor.Utils.AI;
using Fenralor.Utils.Entities;
using Fenralor.Utils.Flow;
using Fenralor.Utils.Nodes;
using Fenralor.Utils.Services;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of the tests: each starts on a fresh stand-in player with no global services.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        private class State : Fenralor.Utils.Services.Action
        {
        }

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

        /// <summary>
        /// Gives the entity's machine states, the start one first, each left for the next through one
        /// rule; with back at 0 or more, the last rule leads back to the state at that index.
        /// </summary>
        protected static StateActivator Behave(LocalServices entity, int back, Node start, params Rule[] rules)
        {
            var canvas = ScriptableObject.CreateInstance<NodeCanvas>();
            var states = Enumerable.Range(0, rules.Length + (back < 0 ? 1 : 0)).Select(i => i == 0 && start != null ? start : new State()).ToList<Node>();
            for (var i = 0; i < rules.Length; i++)
            {
                Links(states[i], Link(states[i + 1 < states.Count ? i + 1 : back], rules[i]));
            }
            states.ForEach(canvas.AddNode);
            var machine = entity.GetComponent<StateActivator>();
            Host.SetField(machine, "canvas", canvas);
            return machine;
        }

        /// <summary>
        /// Sets the node's links, as a canvas's data holds them.
        /// </summary>
        protected static void Links(Node node, params Link[] links)
        {
            Host.SetField(node, "links", links.ToList());
        }

        protected static Link Link(Node destination, params LinkCondition[] conditions)
        {
            var link = new Link();
            Host.SetField(link, "destination", destination);
            Host.SetField(link, "conditions", conditions.ToList());
            return link;
        }

        protected static FlowLayerStack Stack(FlowCanvas baseCanvas)
        {
            var go = new GameObject("Flow");
            go.SetActive(false);
            var stack = go.AddComponent<FlowLayerStack>();
            Host.SetField(stack, "baseLayer", baseCanvas);
            go.SetActive(true);
            Step();
            return stack;
        }

        /// <summary>
        /// Starts the services as the base layer's flow state that requests them does.
        /// </summary>
        protected static void Request(params Type[] services)
        {
            var canvas = ScriptableObject.CreateInstance<FlowCanvas>();
            canvas.AddNode(Configure(new FlowState(), "{'runnableServices':['" + string.Join("','", services.Select(s => s.FullName)) + "']}"));
            Stack(canvas);
            Step();
        }

        protected static int Current(StateActivator machine)
        {
            return machine.nodesInstance.EnumerateNodes().ToList().IndexOf(machine.ActiveNodes.Single());
        }

        /// <summary>
        /// The machine's state after each of the frames.
        /// </summary>
        protected static string Trace(StateActivator machine, int frames)
        {
            return string.Concat(Enumerable.Range(0, frames).Select(i => { Step(); return Current(machine); }));
        }

        /// <summary>
        /// A HUD button that gives the player's control the input.
        /// </summary>
        protected static Button ControlButton(string input)
        {
            var button = new GameObject(input).AddComponent<Button>();
            Configure(button.gameObject.AddComponent<PlayerControlButton>(), "{'input':'" + input + "'}");
            return button;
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
