// Part of the game-server stand-in: reads the shipped master tables (Resources/Table/<path>.bytes, the
// MessagePack that Resources/Table/build.py writes) that the server's answers are computed from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public sealed class MasterTables
    {
        readonly string resources;
        readonly Dictionary<string, List<Dictionary<string, object>>> cache = new Dictionary<string, List<Dictionary<string, object>>>();

        public MasterTables(string resourcesRoot) { resources = resourcesRoot; }

        // The rows of a table, e.g. Rows("Share/GiftItem"); none when the file is missing.
        public List<Dictionary<string, object>> Rows(string path)
        {
            lock (cache)
            {
                if (cache.TryGetValue(path, out var rows)) return rows;
                rows = new List<Dictionary<string, object>>();
                string file = resources == null ? null : Path.Combine(resources, "Table", path + ".bytes");
                if (file != null && File.Exists(file))
                {
                    var root = MessagePack.MessagePackSerializer.Deserialize<object>(File.ReadAllBytes(file), MessagePack.Resolvers.ContractlessStandardResolver.Options) as IDictionary<object, object>;
                    var table = root?.Values.FirstOrDefault() as IDictionary<object, object>;
                    if (table != null && table.TryGetValue("record", out object record) && record is object[] list)
                        foreach (var row in list.OfType<IDictionary<object, object>>())
                            rows.Add(row.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value));
                }
                cache[path] = rows;
                return rows;
            }
        }

        public static int Int(Dictionary<string, object> row, string key, int def = -1)
        {
            return row != null && row.TryGetValue(key, out object v) && v != null && !(v is string) ? Convert.ToInt32(v) : def;
        }

        // The first row whose column equals the value.
        public Dictionary<string, object> Find(string path, string key, int value)
        {
            return Rows(path).FirstOrDefault(r => Int(r, key) == value);
        }
    }
}
