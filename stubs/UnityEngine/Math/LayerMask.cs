// Stand-in for UnityEngine.LayerMask (not Unity's code): layer names to layer numbers from a small fixed table that grows on demand.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>Built-in layer names and their numbers.</summary>
        private static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 },
        };

        /// <summary>The next number given to a name seen for the first time (user layers start at 8).</summary>
        private static int s_nextLayer = 8;

        private static readonly object s_lock = new object();

        /// <summary>The layer number for the name; a new name takes the next free number (8..31), -1 when none is left or the name is empty.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_lock)
            {
                if (s_layers.TryGetValue(layerName, out int layer)) return layer;
                if (s_nextLayer > 31) return -1;
                layer = s_nextLayer++;
                s_layers[layerName] = layer;
                return layer;
            }
        }
    }
}
