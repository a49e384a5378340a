// Stand-in for Unity's JsonUtility (System.Text.Json underneath).
using System;
using System.Collections;
using System.Globalization;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        // Keys that are not serialized fields are ignored; fields absent from the JSON keep their values (see Serial.Complete).
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json)) Fill(doc.RootElement, objectToOverwrite);
        }

        internal static void Fill(JsonElement json, object target)
        {
            var fields = Serial.Fields(target.GetType());
            foreach (var p in json.EnumerateObject())
            {
                var f = Array.Find(fields, x => x.Name == p.Name);
                if (f is not null) f.SetValue(target, Read(p.Value, f.FieldType, f.GetValue(target)));
                else if (p.Name == "name" && target is Object o) o.name = p.Value.GetString();
            }
            Serial.Complete(target);
        }

        // Enums as numbers or names; UnityEngine.Objects are made anew.
        static object Read(JsonElement e, Type type, object old)
        {
            if (type == typeof(string)) return e.GetString();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture);
            if (e.ValueKind == JsonValueKind.Array)
            {
                var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = type.IsArray ? new ArrayList() : (IList)Activator.CreateInstance(type);
                foreach (var x in e.EnumerateArray()) list.Add(Read(x, et, null));
                return type.IsArray ? ((ArrayList)list).ToArray(et) : list;
            }
            // A UnityEngine.Object field gets a fresh instance filled from the JSON. Unity's
            // JsonUtility stores such references by instance ID.
            var target = old is null || old is Object ? Serial.New(type) : old;
            Fill(e, target);
            return target;
        }
    }
}
