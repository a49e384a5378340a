// Stand-in for Unity's Instantiate (internal): copies with serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        readonly List<Component> from = new List<Component>(), to = new List<Component>();

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            var c = new Cloner();
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // A null original throws NullReferenceException here, where Unity's Instantiate
                // throws ArgumentException.
                var copy = (Object)Serial.New(original.GetType());
                c.map[original] = copy;
                c.CopyFields(original, copy);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var root = c.Tree(src, null);
            for (int i = 0; i < c.from.Count; i++)
            {
                c.CopyFields(c.from[i], c.to[i]);
                if (c.to[i] is Behaviour b) b.on = ((Behaviour)c.from[i]).on;
            }
            root.name = src.name + "(Clone)";
            root.transform.position = place ? position : src.transform.position;
            root.transform.rotation = place ? rotation : src.transform.rotation;
            if (root.activeInHierarchy) Engine.Tree(root, Engine.Wake);
            return (Object)c.map[original];
        }

        // The copies of the GameObjects and components, before any field is copied or message sent.
        GameObject Tree(GameObject s, Transform parent)
        {
            var d = new GameObject(s.name) { layer = s.layer, selfActive = s.selfActive };
            if (s.transform is RectTransform) d.UseRectTransform();
            Transform st = s.transform, dt = d.transform;
            (dt.lp, dt.lr, dt.ls, dt.p) = (st.lp, st.lr, st.ls, parent);
            parent?.kids.Add(dt);
            map[s] = d;
            foreach (var sc in s.comps)
            {
                Component n = dt;
                if (!ReferenceEquals(sc, st)) d.Attach(n = (Component)Activator.CreateInstance(sc.GetType(), true), false);
                map[sc] = n;
                from.Add(sc);
                to.Add(n);
            }
            foreach (var k in st.kids) Tree(k.go, dt);
            return d;
        }

        void CopyFields(object src, object dst)
        {
            foreach (FieldInfo f in Serial.Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src)));
            Serial.Complete(dst);
        }

        // Objects in the copied hierarchy are remapped, other Objects shared; other references deep-copied once.
        object Copy(object v)
        {
            if (v is null) return null;
            if (map.TryGetValue(v, out var done)) return done;
            var t = v.GetType();
            if (v is Object || v is string || t.IsPrimitive || t.IsEnum) return v;
            if (t.IsValueType)
            {
                if (t.Assembly != typeof(Object).Assembly) CopyFields(v, v);
                return v;
            }
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i)), i);
                return na;
            }
            var n = map[v] = Serial.New(t);
            if (v is IList l)
            {
                ((IList)n).Clear();
                foreach (var e in l) ((IList)n).Add(Copy(e));
            }
            else CopyFields(v, n);
            return n;
        }
    }
}
