// Stand-in for Unity's Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position { get => p is null ? lp : p.ToWorld(lp); set => lp = p is null ? value : p.ToLocal(value); }
        public Quaternion rotation { get => p is null ? lr : p.rotation * lr; set => lr = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        /// <summary>
        /// A bad index throws ArgumentOutOfRangeException here, where Unity throws its own "child
        /// out of bounds" exception.
        /// </summary>
        public Transform GetChild(int index) => kids[index];

        // foreach over a Transform enumerates its children.
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        // Like Unity: assigning the parent keeps the world position and rotation.
        public Transform parent { get => p; set => SetParent(value, true); }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, p)) return;
            bool was = go.activeInHierarchy;
            var (wp, wr) = (position, rotation);
            p?.kids.Remove(this);
            p = parent;
            parent?.kids.Add(this);
            // Only position and rotation are restored here; Unity's worldPositionStays also
            // adjusts the local scale to keep the world scale.
            if (worldPositionStays) (position, rotation) = (wp, wr);
            Engine.Refresh(go, was);
        }

        internal Vector3 ToWorld(Vector3 v)
        {
            var local = lp + lr * new Vector3(v.x * ls.x, v.y * ls.y, v.z * ls.z);
            return p is null ? local : p.ToWorld(local);
        }

        internal Vector3 ToLocal(Vector3 w)
        {
            var v = Quaternion.Inverse(lr) * ((p is null ? w : p.ToLocal(w)) - lp);
            return new Vector3(ls.x == 0f ? 0f : v.x / ls.x, ls.y == 0f ? 0f : v.y / ls.y, ls.z == 0f ? 0f : v.z / ls.z);
        }
    }
}
