// Stand-in for Unity's Resources: loads <Host.ResourcesFolder>/<path>.json, cached per path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // A prefab: {"name": "...", "components": [{"type": "<full or short type name>", "fields": {<JsonUtility fields>}}]}
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var found) && found) return found;
            var file = Path.Combine(Host.ResourcesFolder, path + ".json");
            if (!File.Exists(file))
            {
                // Unity's Resources.Load returns null for a missing resource without logging; this
                // stub also logs an error.
                Debug.LogError("Resources.Load: no resource at '" + file + "'.");
                return null;
            }
            using (var doc = JsonDocument.Parse(File.ReadAllText(file))) return cache[path] = Build(doc.RootElement);
        }

        static GameObject Build(JsonElement e)
        {
            string name = e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject";
            var go = Host.CreatePrefab(name);
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    var type = Serial.FindType(c.GetProperty("type").GetString()) ?? throw new TypeLoadException("No type " + c.GetProperty("type"));
                    var comp = go.AddComponent(type);
                    if (c.TryGetProperty("fields", out var fields)) JsonUtility.Fill(fields, comp);
                }
            return go;
        }
    }
}
