// Stand-in for Unity's LayerMask: names get 8, 9, ... as first asked.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        static int next = 8;

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            // Unity instead returns -1 for a name that is not a defined layer.
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = next++;
            return layer;
        }
    }
}
