// Stands in for the game server's copy of the data tables: it reads the same Resources/LDB/<name>.json
// files the client reads (ldbJson), so replies follow the client's own rules and numbers.
using System.Text.Json.Nodes;

namespace GameServer;

sealed class Tables
{
    readonly string dir;
    readonly Dictionary<string, JsonNode> cache = new Dictionary<string, JsonNode>();
    public Tables(string resourcesDir) { dir = Path.Combine(resourcesDir, "LDB"); }

    /// <summary>The table as JSON, or null when the file is missing or unreadable.</summary>
    public JsonNode Get(string name)
    {
        lock (cache)
        {
            if (cache.TryGetValue(name, out var n)) return n;
            string f = Path.Combine(dir, name + ".json");
            try { n = File.Exists(f) ? JsonNode.Parse(File.ReadAllText(f)) : null; } catch { n = null; }
            return cache[name] = n;
        }
    }

    public int Config(string key, int dflt) { try { return Get("configInfo")?[key]?.GetValue<int>() ?? dflt; } catch { return dflt; } }

    public List<int> IntList(JsonNode n) => n is JsonArray a ? a.Select(x => (int)x.GetValue<double>()).ToList() : new List<int>();

    /// <summary>VIP level as GameData.getVipLv counts it: the vipExp thresholds reached, capped at roleMaxVIPLv.</summary>
    public int VipLv(int vipExp)
    {
        var ls = IntList(Get("vipExp"));
        int lv = ls.Count(x => x <= vipExp), max = Config("roleMaxVIPLv", 0);
        return max > 0 && lv > max ? max : lv;
    }

    /// <summary>GameData.getMaxFatigue: 100, plus one per level and ten per VIP level.</summary>
    public int MaxFatigue(int lv, int vipLv) => 100 + lv + 10 * vipLv;

    /// <summary>GameData.getMaxPetCount: four, plus one per lsTakePetCountNeedVip entry the VIP level reaches.</summary>
    public int MaxPets(int vipLv) => 4 + IntList(Get("configInfo")?["lsTakePetCountNeedVip"]).Count(need => vipLv >= need);

    /// <summary>Ids (keys) of a table keyed by id, in ascending order.</summary>
    public List<int> Ids(string table) => Get(table) is JsonObject o
        ? o.Select(p => int.TryParse(p.Key, out int id) ? id : -1).Where(id => id >= 0).OrderBy(id => id).ToList()
        : new List<int>();

    /// <summary>The first main task: the lowest id in taskConfig within the main range (10000-19999).</summary>
    public ushort FirstMainTask() => (ushort)Ids("taskConfig").FirstOrDefault(id => id >= 10000 && id < 20000);
}
