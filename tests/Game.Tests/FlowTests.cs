/*
 * Tests of the flow system: states joined by conditional links, and transitions that run intro and
 * outro coroutines. They also cover a layer stack in which blocking layers take interaction from
 * the layers below, layer event filters and close events, and actions and runnable services
 * started with a layer. Small nested types give minimal states, conditions, services and an
 * action. S writes each intro and outro to the static Log, which the constructor clears because
 * xUnit builds a new instance for each test.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fenralor.Utils;
using Fenralor.Utils.Flow;
using Fenralor.Utils.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FlowTests : SceneTest
    {
        /// <summary>
        /// Being static, the log is shared by every test in the class; order checks rely on the
        /// constructor clearing it.
        /// </summary>
        static readonly List<string> Log = new List<string>();

        public class Go : FlowEvent { }

        public class Done : FlowEvent { }

        /// <summary>
        /// Intro and outro each log their label, then yield null frames times, so frames above zero
        /// keeps a transition running over that many extra resumptions.
        /// </summary>
        public class S : FlowState
        {
            public int frames;
            public override IEnumerator GetIntroRoutine(ITransitionHandle h) => Run("intro " + Name);
            public override IEnumerator GetOutroRoutine(ITransitionHandle h) => Run("outro " + Name);
            IEnumerator Run(string what)
            {
                Log.Add(what);
                for (var i = 0; i < frames; i++) yield return null;
            }
        }

        public class Is : FlowCondition
        {
            public bool ok;
            public override bool Valid => ok;
        }

        /// <summary>
        /// The condition turns valid when a Go event reaches its eventSystem while it is active,
        /// and stays valid after that because seen is never reset.
        /// </summary>
        public class On : FlowCondition
        {
            bool seen;
            public override bool Valid => seen;
            public override void OnActivate() { eventSystem.Subscribe<Go>(Seen); }
            public override void OnDeactivate() { eventSystem.Unsubscribe<Go>(Seen); }
            void Seen(Go e) { seen = true; }
        }

        /// <summary>
        /// The service only records interaction on and off; its Start and Stop are empty.
        /// </summary>
        public class Svc : BasicRunnableService, IInteractive
        {
            public bool IsInteractive { get; private set; }
            public void EnableInteraction() { IsInteractive = true; }
            public void DisableInteraction() { IsInteractive = false; }
            public override void Start() { }
            public override void Stop() { }
        }

        /// <summary>
        /// Svc2 is a separate type, so a state can request a service distinct from the layer's Svc.
        /// </summary>
        public class Svc2 : Svc { }

        /// <summary>
        /// The action keeps the channel it was given in a static field and logs "act" on
        /// activation, so the test can compare that channel with the layer's root channel.
        /// </summary>
        public class Act : FlowAction, ICommunicant
        {
            public static IEventDispatcher Channel;
            public void RegisterCommunicationChannel(IEventDispatcher c) { Channel = c; }
            protected override void OnActivate() { Log.Add("act"); }
        }

        public FlowTests() { Log.Clear(); }

        /// <summary>
        /// Assembly-qualified names let the JSON name the nested types so they can be resolved at
        /// run time.
        /// </summary>
        static string Aqn<T>() => typeof(T).AssemblyQualifiedName;

        /// <summary>
        /// The service text goes into the runnableServices array unchanged: an empty string gives
        /// an empty array, and a quoted type name gives one entry.
        /// </summary>
        static S State(string name, int frames = 0, string service = "")
        {
            return Configure(new S { frames = frames }, "{'name':'" + name + "','runnableServices':[" + service + "]}");
        }

        static FlowCanvas Canvas(string json, params S[] states)
        {
            // The canvas is configured from the JSON before the states are added.
            var canvas = Configure(ScriptableObject.CreateInstance<FlowCanvas>(), json);
            foreach (var s in states) canvas.AddNode(s);
            return canvas;
        }

        static FlowState Node(FlowLayer layer, string name)
        {
            // First throws InvalidOperationException when no state in the layer has the name.
            return layer.AllNodes.OfType<FlowState>().First(s => s.Name == name);
        }

        [Fact]
        public void BaseCanvasStartsAndFollowsLinksWithTransitionsJumpAndBack()
        {
            S a = State("a"), b = State("b"), c = State("c");
            Links(a, Link(b, new On()));
            var stack = Stack(Canvas("{}", a, b, c));
            var layer = stack.Peek();
            // Creating the stack also makes it the global FlowLayerStack.
            Assert.Same(stack, Global<FlowLayerStack>());
            Step();
            Assert.True(Node(layer, "a").active);
            layer.RootCommunicationChannel.Invoke(new Go());
            Step();
            // A single Go on the root channel makes On valid and switches a to b on the next
            // frame.
            Assert.True(!Node(layer, "a").active && Node(layer, "b").active);
            layer.Jump(Node(layer, "c"));
            layer.Back();
            Assert.True(Node(layer, "b").active && !Node(layer, "c").active);
            // Jumping from b to c logs no outro for b. Back then logs c's outro followed by b's
            // intro again.
            Assert.Equal(new[] { "intro a", "outro a", "intro b", "intro c", "outro c", "intro b" }, Log);
        }

        [Fact]
        public void NoSwitchWhileATransitionRuns()
        {
            S a = State("a", 2), b = State("b");
            Links(a, Link(b));
            var layer = Stack(Canvas("{}", a, b)).Peek();
            // Because a's routines each yield for two frames, four steps still leave a transition
            // running and b inactive.
            Step(4);
            Assert.NotNull(Node(layer, "a").CurrentTransition);
            Assert.False(Node(layer, "b").active);
            Step();
            Assert.True(!Node(layer, "a").active && Node(layer, "b").active);
        }

        [Theory]
        [InlineData(true, true, "b")]
        [InlineData(true, false, "c")]
        public void FirstValidLinkNeedsAllItsConditions(bool x, bool y, string expected)
        {
            S a = State("a"), b = State("b"), c = State("c");
            Links(a, Link(b, new Is { ok = x }, new Is { ok = y }), Link(c, new Is { ok = true }));
            // Link order decides the result: the first link wins only when all its conditions
            // hold, and otherwise the next link is taken.
            Assert.Equal(expected, ((FlowState)a.GetFirstValidLink().Destination).Name);
        }

        [Fact]
        public void PushedLayerBlocksThoseBelowAndRemovingItSendsItsEventThenQuits()
        {
            var stack = Stack(Canvas("{'runnableServices':['" + Aqn<Svc>() + "']}", State("a")));
            var map = "{'filter':{'mapping':[{'from':{'typeName':'" + typeof(Go).FullName + "'},'to':{'typeName':'" + typeof(Done).FullName + "'}}]}}";
            var popup = Canvas(map, State("p", 1));
            var bottom = stack.Peek();
            var top = stack.PushLayer(popup);
            // Pushing the same canvas again returns null.
            Assert.Null(stack.PushLayer(popup));
            Step();
            // Only the pushed popup is interactive, so both the bottom state and the layer's Svc
            // lose interaction.
            Assert.Equal(new[] { top }, stack.InteractiveLayers);
            Assert.False(Node(bottom, "a").IsInteractive || Global<Svc>().IsInteractive);
            Assert.True(Node(top, "p").IsInteractive);

            var got = new List<object>();
            bottom.RootCommunicationChannel.SubscribeToAll(got.Add);
            top.RegisterForCloseEvent<Go>(got.Add);
            bottom.RegisterForCloseEvent<Go>(got.Add);
            top.RootCommunicationChannel.Invoke(new Go());
            stack.RemoveLayer(top);
            // Nothing arrives while the removed layer is still closing.
            Assert.Empty(got);
            Step();
            // After the next step the list holds one Go and then one Done, the Done matching the
            // filter's Go-to-Done mapping.
            Assert.Equal(new[] { typeof(Go), typeof(Done) }, got.Select(e => e.GetType()));
            Assert.True(Node(bottom, "a").IsInteractive && Global<Svc>().IsInteractive);
            Assert.False(Host.QuitRequested);
            stack.RemoveLayer(bottom);
            // Removing the last layer asks the host to quit.
            Assert.True(Host.QuitRequested);
        }

        [Theory]
        [InlineData(false, false, "111")]
        [InlineData(true, false, "011")]
        public void ABlockingLayerTakesInteractivityFromThoseBelow(bool middleBlocks, bool topBlocks, string expected)
        {
            var stack = Stack(Canvas("{}", State("n")));
            // bool.ToString gives "True" or "False", so ToLower is needed to produce JSON
            // literals.
            stack.PushLayer(Canvas("{'blockInteraction':" + middleBlocks.ToString().ToLower() + "}", State("n")));
            stack.PushLayer(Canvas("{'blockInteraction':" + topBlocks.ToString().ToLower() + "}", State("n")));
            Step();
            // Stack.Instances lists layers from the bottom. A blocking middle layer therefore
            // zeroes only the first digit, and a non-blocking top layer takes nothing away.
            Assert.Equal(expected, string.Concat(stack.Instances.Select(l => Node(l, "n").IsInteractive ? 1 : 0)));
            Assert.Equal(expected.Count(ch => ch == '1'), stack.InteractiveLayers.Count());
        }

        [Fact]
        public void LayerActionsRunAndRequestedServicesStartAndStop()
        {
            S a = State("a", 0, "'" + Aqn<Svc2>() + "'"), b = State("b");
            Links(a, Link(b, new On()));
            var layer = Stack(Canvas("{'actions':['" + Aqn<Act>() + "'],'runnableServices':['" + Aqn<Svc>() + "']}", a, b)).Peek();
            Assert.Same(layer.RootCommunicationChannel, Act.Channel);
            // The action ran before any state logged its intro.
            Assert.Equal("act", Log[0]);
            Assert.True(Global<Svc>().IsRunning && Global<Svc2>().IsRunning);
            layer.RootCommunicationChannel.Invoke(new Go());
            Step();
            // Leaving state a stops the Svc2 that a requested, while the layer's own Svc keeps
            // running.
            Assert.True(Global<Svc>().IsRunning && !Global<Svc2>().IsRunning);
        }
    }
}
