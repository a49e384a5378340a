// Stand-in for Unity's Resources: loads <Host.ResourcesFolder>/<path>.json, cached per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // A prefab: {"name": "...", "components": [{"type": "<full or short type name>", "fields": {<JsonUtility fields>}}],
    //   "children": [<same shape>]}
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            var o = Load(path);
            return o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent<T>() : o as T;
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var found) && found) return found;
            var file = Path.Combine(Host.ResourcesFolder, path + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("Resources.Load: no resource at '" + file + "'.");
                return null;
            }
            using (var doc = JsonDocument.Parse(File.ReadAllText(file))) return cache[path] = Build(doc.RootElement, null);
        }

        static GameObject Build(JsonElement e, Transform parent)
        {
            string name = e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject";
            var go = parent is null ? Host.CreatePrefab(name) : new GameObject(name);
            go.transform.SetParent(parent, false);
            var described = new List<Component>();
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    var type = Serial.FindType(c.GetProperty("type").GetString()) ?? throw new TypeLoadException("No type " + c.GetProperty("type"));
                    // One already there (the Transform, or added by RequireComponent) is filled, not doubled.
                    var comp = go.comps.Find(x => x.GetType() == type && !described.Contains(x)) ?? go.AddComponent(type);
                    described.Add(comp);
                    if (c.TryGetProperty("fields", out var fields)) JsonUtility.Fill(fields, comp);
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, go.transform);
            return go;
        }
    }
}
