// Stand-in for Unity's player loop (internal): messages by name, coroutines, end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // The message (private too) on the runtime type or its bases; exceptions are logged and the loop goes on.
        internal static void Send(Behaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m is null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    m = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            try
            {
                b.OnEngine(name);
                if (m?.Invoke(b, null) is IEnumerator e) StartRoutine((MonoBehaviour)b, e, name);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b.dead || b.go is null || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.on && !b.enableSent && !b.dead && b.go.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        internal static void Refresh(GameObject go, bool was)
        {
            if (go.activeInHierarchy != was) Tree(go, was ? (Action<Behaviour>)Deactivate : Wake);
        }

        // Deactivating stops the coroutines (disabling the behaviour does not).
        static void Deactivate(Behaviour b)
        {
            Sleep(b);
            StopRoutines(b, co => true);
        }

        internal static void Tree(GameObject go, Action<Behaviour> act)
        {
            foreach (var c in go.comps.ToArray())
                if (c is Behaviour b) act(b);
            foreach (var k in go.transform.kids.ToArray()) Tree(k.go, act);
        }

        internal static void Step(float dt)
        {
            Input.Frame(true);
            Time.Advance(dt);
            Pass("Start");
            // FixedUpdate goes out exactly once per step, whatever dt is. Unity runs it on its
            // fixed timestep, so one frame can get none or several.
            Pass("FixedUpdate");
            foreach (var click in Input.now) (click as UI.Button)?.onClick.Invoke();
            Pass("Update");
            foreach (var co in routines.ToArray())
                if (!co.done && !Waiting(co)) Advance(co);
            Pass("LateUpdate");
            foreach (var co in routines.ToArray())
                if (!co.done && co.wait is WaitForEndOfFrame) Advance(co);
            Flush();
            Input.Frame(false);
        }

        // To enabled behaviours on active objects (a snapshot); Start once, before the first Update.
        static void Pass(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (!b.enableSent || b.Doomed || b.started == (message == "Start")) continue;
                b.started = true;
                Send(b, message);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine is null || owner.go is null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started: null, or '" + owner.name + "' is inactive.");
                return null;
            }
            var co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>
        /// Any yielded value other than WaitForEndOfFrame or an unfinished Coroutine just resumes
        /// on the next frame. Unity gives its other yield instructions, such as WaitForSeconds,
        /// their own timing.
        /// </summary>
        static bool Waiting(Coroutine co) => co.frame >= Time.frameCount || co.wait is WaitForEndOfFrame || (co.wait is Coroutine c && !c.done);

        // Runs the routine to its next yield; a yielded IEnumerator runs nested at once.
        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more = false;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stack.Clear();
                }
                if (!more && co.stack.Count > 0) co.stack.Pop();
                if (co.stack.Count == 0) Finish(co);
                else if (more && top.Current is IEnumerator inner) co.stack.Push(inner);
                else if (more)
                {
                    co.wait = top.Current;
                    return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            routines.Remove(co);
        }

        internal static void StopRoutines(Behaviour owner, Predicate<Coroutine> match)
        {
            foreach (var co in routines.ToArray())
                if (ReferenceEquals(co.owner, owner) && match(co)) Finish(co);
        }

        internal static void Flush()
        {
            for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
            doomed.Clear();
        }

        // Tears down now: OnDisable for all, then OnDestroy for those that were awoken.
        internal static void Kill(Object o)
        {
            if (o.dead) return;
            if (o is GameObject go)
            {
                Tree(go, Sleep);
                Tree(go, b => { if (b.awoken && !b.dead) Send(b, "OnDestroy"); });
                go.transform.p?.kids.Remove(go.transform);
            }
            else if (o is Behaviour b)
            {
                Sleep(b);
                if (b.awoken) Send(b, "OnDestroy");
            }
            (o as Component)?.go.comps.Remove((Component)o);
            Bury(o);
        }

        static void Bury(Object o)
        {
            o.dead = true;
            if (o is Behaviour b && behaviours.Remove(b)) StopRoutines(b, co => true);
            if (!(o is GameObject go) || !objects.Remove(go)) return;
            foreach (var c in go.comps) Bury(c);
            foreach (var k in go.transform.kids) Bury(k.go);
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) Bury(go);
            routines.Clear();
            doomed.Clear();
        }
    }
}
