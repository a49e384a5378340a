// Stand-in for Unity's GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true, asset, keep;

        public GameObject(string name)
        {
            objectName = name;
            Attach(transform = new Transform(), false);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        /// <summary>
        /// Any int is stored here, while Unity rejects layers outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => selfActive;

        // Prefab assets (Host.CreatePrefab, Resources.Load) are never active in a hierarchy.
        public bool activeInHierarchy => !dead && InTree && !Root.asset;
        internal bool InTree => selfActive && (transform.p is null || transform.p.go.InTree);
        internal GameObject Root => transform.p is null ? this : transform.p.go.Root;
        internal bool Doomed => doomed || (transform.p is not null && transform.p.go.Doomed);

        public void SetActive(bool value)
        {
            // A destroyed object is silently ignored here, while Unity throws
            // MissingReferenceException.
            if (dead || selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            Engine.Refresh(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A RectTransform replaces the Transform; RequireComponent types are added first.
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform)) UseRectTransform();
                return componentType.IsInstanceOfType(transform) ? transform : null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c, true);
            return c;
        }

        internal void Attach(Component c, bool wake)
        {
            c.go = this;
            comps.Add(c);
            if (!(c is Behaviour b)) return;
            Engine.behaviours.Add(b);
            if (wake) Engine.Wake(b);
        }

        internal void UseRectTransform()
        {
            var old = transform;
            var r = new RectTransform { go = this, lp = old.lp, lr = old.lr, ls = old.ls, p = old.p };
            r.kids.AddRange(old.kids);
            r.kids.ForEach(k => k.p = r);
            if (old.p is not null) old.p.kids[old.p.kids.IndexOf(old)] = r;
            comps[comps.IndexOf(old)] = transform = r;
            old.dead = true;
        }

        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);

        // No constraint: T may be an interface or any type (default when nothing matches).
        public T GetComponent<T>() => comps.Find(c => c is T) is T t ? t : default;

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || InTree) Gather(list, includeInactive);
            return list.ToArray();
        }

        void Gather<T>(List<T> list, bool inactive)
        {
            foreach (var c in comps)
                if (c is T t) list.Add(t);
            foreach (var k in transform.kids)
                if (inactive || k.go.selfActive) k.go.Gather(list, inactive);
        }
    }
}
