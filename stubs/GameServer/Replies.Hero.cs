// Stands in for the game server's hero and item rules (jobs I1-I11): the role's items in their slots
// (worn 1-8, bag, warehouse, as configInfo lays them out), levelling, attribute points, using,
// moving, breaking down and compounding items, the blacksmith, soul binding and practice.
// Other groups give and take items with AddItem / TakeItem / TakeSlot (pushes 0x37/04, 0x37/02).
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>One stack in a slot. Equipment has count 1 and its own attributes (type, value).</summary>
sealed class Item
{
    public ushort Slot, TypeId, Quality;
    public byte IType, Job;
    public short Count = 1, Lv;
    public bool IsEquip;
    public readonly short[] Val = new short[4];   // base 1, base 2, strengthen 1, strengthen 2
    public readonly byte[] Attr = new byte[4];
    public string Maker = "";
    public int Price, Special;
}

sealed partial class Role
{
    public readonly SortedDictionary<ushort, Item> Items = new SortedDictionary<ushort, Item>(); // slot -> item
    public bool KitGiven;
    public int WeaponResets, WeaponResetDay;
    public uint QihunCoef = 10;                               // soul binding's hold, in percent (xfsAdd_Panel: 10 to 60)
    public readonly SortedDictionary<byte, Item> Qihun = new SortedDictionary<byte, Item>();          // soul level (10, 20 …) -> weapon bound
}

sealed partial class Replies
{
    partial void Hero()
    {
        On(0x35, 0x19, ChangeSlot);
        On(0x35, 0x32, UseItem);
        On(0x35, 0x1A, RoleLvUp);
        On(0x35, 0x1B, SkillLvUp);
        On(0x35, 0x4D, AttrPoints);
        On(0x35, 0x15, EquipSplit);
        On(0x35, 0x10, Compound);
        On(0x35, 0x02, PracticeUp);
        On(0x35, 0x16, MakeEquip);
        On(0x35, 0x13, Strengthen);
        On(0x35, 0x14, ResetAttr);
        On(0x35, 0x24, QualityUp);
        On(0x35, 0x25, QualityMove);
        On(0x35, 0x0E, Qihun);
        On(0x35, 0x18, QihunStone);
    }

    static readonly Random Rnd = new Random();
    int Cfg(string k, int d) => db.Config(k, d);
    JsonNode Des(int typeId) => db.Get("itemDes")?[typeId.ToString()];

    /// <summary>All of the role's items, one 0x37/04 push each, after the (empty) 0x31/0C reply.
    /// A role entering for the first time gets its job's first weapon and two stamina potions.</summary>
    PackWriter ItemList(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            if (!role.KitGiven)
            {
                role.KitGiven = true;
                int weapon = db.Ids("itemDes").FirstOrDefault(id => (int?)Des(id)?["eType"] == 1 && (int?)Des(id)?["job"] == role.Job);
                if (weapon != 0) AddItem(role, (ushort)weapon, 1, null);
                AddItem(role, 11657, 2, null);
            }
            foreach (var it in role.Items.Values) s.Then(ItemPush(it));
        }
        return P(0x0C);
    }

    // ---- item state, for every group ----

    /// <summary>0x37/04: the whole item in its slot, as deal_recv.fn_0x37_0x04 reads it.</summary>
    internal static PackWriter ItemPush(Item it)
    {
        var p = new PackWriter(0x37, 0x04).U16(it.Slot).U8(it.IsEquip ? 1 : 0).U8(it.IType).U16(it.TypeId);
        if (!it.IsEquip) return p.U16(it.Count).U32(it.Price).U32(it.Special);
        p.U8(it.Job).U16(it.Lv);
        for (int i = 0; i < 4; i++) p.U16(it.Val[i]).U8(it.Attr[i]);
        return p.U16(it.Quality).Str(it.Maker).U32(it.Price);
    }

    /// <summary>0x37/02: the new count of a slot (0 removes the item).</summary>
    internal static PackWriter CountPush(ushort slot, int count) => new PackWriter(0x37, 0x02).U16(slot).U16(count);

    /// <summary>How many of the type the role holds in its bag.</summary>
    internal int CountOf(Role r, ushort typeId) { lock (r) return r.Items.Values.Where(i => i.TypeId == typeId && InBag(i.Slot)).Sum(i => i.Count); }

    bool InBag(int slot) => slot >= Cfg("bagIndexBegin", 20) && slot < Cfg("bagIndexBegin", 20) + Cfg("maxBagCount", 40);
    bool InWarehouse(int slot) => slot >= Cfg("wareHouseIndexBegin", 120) && slot < Cfg("wareHouseIndexBegin", 120) + Cfg("maxWareHouseCount", 80);
    int FreeBagSlot(Role r)
    {
        int b = Cfg("bagIndexBegin", 20);
        for (int i = b; i < b + Cfg("maxBagCount", 40); i++) if (!r.Items.ContainsKey((ushort)i)) return i;
        return -1;
    }

    /// <summary>Puts count of the type in the bag: onto its stack, else into free slots (one piece of
    /// equipment a slot, with base attributes drawn from EquipAttrRange). False, and nothing given,
    /// when the type is unknown or the bag has too few free slots. push gets the 0x37/04 pushes.</summary>
    internal bool AddItem(Role r, ushort typeId, int count, Action<PackWriter> push)
    {
        var des = Des(typeId);
        if (des == null || count <= 0) return false;
        byte itype = (byte)(int)des["eType"];
        bool equip = itype >= 1 && itype <= 8;
        lock (r)
        {
            var stack = equip ? null : r.Items.Values.FirstOrDefault(i => i.TypeId == typeId && InBag(i.Slot));
            if (stack != null) { stack.Count += (short)count; push?.Invoke(ItemPush(stack)); return true; }
            int free = Enumerable.Range(Cfg("bagIndexBegin", 20), Cfg("maxBagCount", 40)).Count(i => !r.Items.ContainsKey((ushort)i));
            if (free < (equip ? count : 1)) return false;
            for (int n = 0; n < (equip ? count : 1); n++)
            {
                var it = new Item { Slot = (ushort)FreeBagSlot(r), TypeId = typeId, IType = itype, IsEquip = equip, Count = (short)(equip ? 1 : count) };
                if (equip)
                {
                    it.Job = (byte)(int)des["job"]; it.Lv = (short)(int)des["useLv"];
                    var range = db.Get("EquipAttrRange")?[typeId.ToString()];
                    for (int k = 0; k < 2; k++)
                    {
                        var a = range?["attr" + (k + 1)];
                        if (a == null) continue;
                        it.Attr[k] = (byte)(int)a["attrType"];
                        lock (Rnd) it.Val[k] = (short)Rnd.Next((int)a["minVal"], (int)a["maxVal"] + 1);
                    }
                }
                it.Price = equip ? 10 * (it.Lv + 1) : 10;
                r.Items[it.Slot] = it;
                push?.Invoke(ItemPush(it));
            }
            return true;
        }
    }
    internal bool AddItem(GameSession s, ushort typeId, int count) => AddItem(s.Role, typeId, count, s.Then);

    /// <summary>Takes count from one slot (0x37/02 with what is left); false when it holds fewer.</summary>
    internal bool TakeSlot(Role r, ushort slot, int count, Action<PackWriter> push)
    {
        lock (r)
        {
            if (!r.Items.TryGetValue(slot, out var it) || it.Count < count) return false;
            it.Count -= (short)count;
            if (it.Count <= 0) r.Items.Remove(slot);
            push?.Invoke(CountPush(slot, it.Count));
            return true;
        }
    }

    /// <summary>Takes count of the type from the bag, over several stacks if need be; false, and nothing
    /// taken, when the bag holds fewer.</summary>
    internal bool TakeItem(Role r, ushort typeId, int count, Action<PackWriter> push)
    {
        lock (r)
        {
            if (CountOf(r, typeId) < count) return false;
            foreach (var it in r.Items.Values.Where(i => i.TypeId == typeId && InBag(i.Slot)).ToList())
            {
                int n = Math.Min(count, it.Count);
                TakeSlot(r, it.Slot, n, push);
                if ((count -= n) == 0) break;
            }
            return true;
        }
    }
    internal bool TakeItem(GameSession s, ushort typeId, int count) => TakeItem(s.Role, typeId, count, s.Then);

    /// <summary>Coins and exp spent, with their pushes 0x37/01 and 0x37/15 sent ahead of the reply
    /// (the replies' handlers read the new values).</summary>
    internal static void Pay(GameSession s, int coins, int exp)
    {
        var r = s.Role;
        if (coins != 0) { r.Coins -= coins; s.Send(new PackWriter(0x37, 0x01).U32(r.Coins)); }
        if (exp != 0) { r.Exp -= exp; s.Send(new PackWriter(0x37, 0x15).U32(r.Exp).U16(r.Lv)); }
    }

    /// <summary>An operator's gift to the account's first role: count of an item type into its bag,
    /// or exp or coins (pushed as the game pushes them).</summary>
    internal string Give(StandInServer server, string account, string what, int count)
    {
        var role = world.Find(account)?.Roles.Values.FirstOrDefault();
        if (role == null) return "no role for " + account;
        var pushes = new List<PackWriter>();
        lock (role)
        {
            if (what == "exp") { role.Exp += count; pushes.Add(new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv)); }
            else if (what == "coins") { role.Coins += count; pushes.Add(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            else if (!ushort.TryParse(what, out ushort type) || !AddItem(role, type, count, pushes.Add)) return "cannot give " + what + " (unknown type or bag full)";
        }
        foreach (var p in pushes) server.PushTo(role, p);
        return $"gave {count} {what} to {role.Name}";
    }

    /// <summary>What a task collects (its Collect conditions) is taken on the hand-in: equipment (I8) from the
    /// slots handed in, other items from the bag; false, and nothing taken, unless enough of each is held.</summary>
    internal bool HandIn(GameSession s, JsonNode task, List<ushort> slots)
    {
        var role = s.Role;
        var need = (task["dicCondition"] as JsonObject ?? new JsonObject()).Where(c => (int)c.Value["type"] == 25)
            .Select(c => (type: int.Parse(c.Key), n: (int)c.Value["tarAmount"], equip: (int?)Des(int.Parse(c.Key))?["eType"] is >= 1 and <= 8)).ToList();
        List<ushort> Holding(int type) => slots.Distinct().Where(sl => role.Items.TryGetValue(sl, out var it) && InBag(sl) && it.TypeId == type).ToList();
        if (need.Any(n => (n.equip ? Holding(n.type).Count : CountOf(role, (ushort)n.type)) < n.n)) return false;
        foreach (var (type, n, equip) in need)
            if (equip) foreach (ushort sl in Holding(type).Take(n)) TakeSlot(role, sl, 1, s.Then);
            else TakeItem(role, (ushort)type, n, s.Then);
        return true;
    }

    // ---- I4 move, equip, use ----

    /// <summary>Moves (or swaps, or stacks) two slots: worn slot n takes equipment of type n the role may wear;
    /// warehouse slots open by page with the VIP level (lsVipLvOpenWareHouse). u8 ok, then 0x37/14.</summary>
    PackWriter ChangeSlot(GameSession s, PackReader r)
    {
        ushort from = r.U16(), to = r.U16();
        var role = s.Role;
        lock (role)
        {
            role.Items.TryGetValue(from, out var a); role.Items.TryGetValue(to, out var b);
            bool ok = a != null && from != to && Fits(s, a, to) && (b == null || Fits(s, b, from));
            if (!ok) return new PackWriter(0x35, 0x19).U8(0);
            if (b != null && !a.IsEquip && b.TypeId == a.TypeId)   // the same kind stacks up
            {
                b.Count += a.Count; role.Items.Remove(from);
                s.Then(CountPush(from, 0)); s.Then(ItemPush(b));
                return new PackWriter(0x35, 0x19).U8(1);
            }
            role.Items.Remove(from); role.Items.Remove(to);
            a.Slot = to; role.Items[to] = a;
            if (b != null) { b.Slot = from; role.Items[from] = b; }
            role.Weapon = role.Items.TryGetValue(1, out var w) ? w.TypeId : (ushort)0;
            s.Then(new PackWriter(0x37, 0x14).U16(from).U16(to));
            return new PackWriter(0x35, 0x19).U8(1);
        }
    }

    bool Fits(GameSession s, Item it, int slot)
    {
        if (InBag(slot)) return true;
        if (slot >= Cfg("fashionIndexBegin", 100) && slot < Cfg("fashionMaxCount", 120)) return it.IType == 8;
        if (InWarehouse(slot))
        {
            var pages = db.IntList(db.Get("configInfo")?["lsVipLvOpenWareHouse"]);
            int page = (slot - Cfg("wareHouseIndexBegin", 120)) / 20;   // UI_Warehouse_Panel shows 20 cells a page
            return page < pages.Count && db.VipLv(s.Account.VipExp) >= pages[page];
        }
        return slot >= 1 && slot <= 8 && it.IsEquip && it.IType == slot && (it.Job == 0 || it.Job == s.Role.Job) && it.Lv <= s.Role.Lv;
    }

    /// <summary>Uses one of a bag slot's itITEM6 items: a stamina potion (its des names the points) or
    /// a level-N equipment box (the role's job weapon and the N armour pieces of that level).
    /// u8 ok, u8 n, n × (type, count) gained.</summary>
    PackWriter UseItem(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x32).U8(0);
        lock (role)
        {
            if (!role.Items.TryGetValue(slot, out var it) || !InBag(slot) || it.IType != 26) return fail;
            string des = (string)Des(it.TypeId)?["des"] ?? "", name = (string)Des(it.TypeId)?["itemName"] ?? "";
            var got = new List<(ushort, int)>();
            var m = System.Text.RegularExpressions.Regex.Match(des, @"增加(\d+)点体力");
            var box = System.Text.RegularExpressions.Regex.Match(name, @"^(\d+)级装备礼盒");
            if (m.Success)
            {
                world.Regain(s.Account, role);
                role.Strength += int.Parse(m.Groups[1].Value);
                s.Then(new PackWriter(0x37, 0x11).U16(role.Strength).U64(role.FatigueTime).U16(Math.Max(0, 1 + db.VipLv(s.Account.VipExp) - role.StrengthBuys)));
            }
            else if (box.Success)
            {
                int lv = int.Parse(box.Groups[1].Value);
                var set = db.Ids("itemDes").Where(id => (int?)Des(id)["useLv"] == lv && (int)Des(id)["eType"] is int t && t >= 1 && t <= 5
                    && ((int)Des(id)["job"] == 0 || (int)Des(id)["job"] == role.Job)).ToList();
                if (set.Count == 0 || Enumerable.Range(Cfg("bagIndexBegin", 20), Cfg("maxBagCount", 40)).Count(i => !role.Items.ContainsKey((ushort)i)) < set.Count - (it.Count == 1 ? 1 : 0))
                    return fail;
                TakeSlot(role, slot, 1, s.Then);
                foreach (int id in set) { AddItem(s, (ushort)id, 1); got.Add(((ushort)id, 1)); }
                var p = new PackWriter(0x35, 0x32).U8(1).U8(got.Count);
                foreach (var (t, c) in got) p.U16(t).U16(c);
                return p;
            }
            else return fail;
            TakeSlot(role, slot, 1, s.Then);
            return new PackWriter(0x35, 0x32).U8(1).U8(0);
        }
    }

    // ---- I2 levels, I3 attribute points ----

    /// <summary>Level up when the exp reaches roleExp[lv] (which it costs), below roleMaxLv: u8 ok and
    /// the six attributes (vit, mag, str, agi, feat, lucky); then 0x37/15.</summary>
    PackWriter RoleLvUp(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            var need = db.IntList(db.Get("roleExp"));
            int cost = need.Count == 0 ? 0 : need[Math.Clamp(role.Lv, 0, need.Count - 1)];
            if (role.Exp < cost || role.Lv >= Cfg("roleMaxLv", 60)) return new PackWriter(0x35, 0x1A).U8(0);
            role.Lv++;
            role.Exp -= cost;
            s.Send(new PackWriter(0x37, 0x15).U32(role.Exp).U16(role.Lv));   // before the reply: its handler reads the new level
            var p = new PackWriter(0x35, 0x1A).U8(1);
            foreach (float a in role.Attrs) p.F32(a);
            return p;
        }
    }

    /// <summary>Raises skill slot `pos` (1-8) one level for roleSkillConfig's coins and exp at its
    /// level; refused past the role's level, or for too little exp or coins. The defence slots follow as
    /// UI_RoleInfo_Panel.cbSkillLvUp keeps them: 6 slot 1, 7 the lower of 2 and 3, 8 the lower of 4 and 5.
    /// u8 ok, u8 pos, u16 level.</summary>
    PackWriter SkillLvUp(GameSession s, PackReader r)
    {
        byte pos = r.U8();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x1B).U8(0);
        lock (role)
        {
            if (pos < 1 || pos > 8) return fail;
            short lv = role.Skills[pos - 1];
            var skills = db.Get("JobSkills")?[Jobs[Math.Min(role.Job, (byte)4)]] as JsonArray;
            string id = skills?.ElementAtOrDefault(pos - 1)?.ToString() ?? "";
            var cost = (db.Get("roleSkillConfig")?[id] as JsonArray)?.ElementAtOrDefault(Math.Min(lv, (db.Get("roleSkillConfig")?[id] as JsonArray)?.Count - 1 ?? 0));
            int coins = (int?)cost?["needCoins"] ?? 0, exp = (int?)cost?["needExp"] ?? 0;
            if (lv >= role.Lv || role.Exp < exp || role.Coins < coins) return fail;
            role.Skills[pos - 1]++;
            if (pos == 1) role.Skills[5] = role.Skills[0];
            if (pos == 2 || pos == 3) role.Skills[6] = Math.Min(role.Skills[1], role.Skills[2]);
            if (pos == 4 || pos == 5) role.Skills[7] = Math.Min(role.Skills[3], role.Skills[4]);
            Pay(s, coins, exp);
            return new PackWriter(0x35, 0x1B).U8(1).U8(pos).U16(role.Skills[pos - 1]);
        }
    }

    /// <summary>Puts free points (level minus points put in) into str, mag, vit, agi, feat, lucky, each
    /// point paid in its attribute's stone (configInfo.AttrStoneBegin + its place in vit, mag, str, agi,
    /// feat, lucky) as Adjust_Panel counts them: 1 a point up to 10, 2 up to 20 … 6 above 50.
    /// u8 ok and the six totals in that order.</summary>
    PackWriter AttrPoints(GameSession s, PackReader r)
    {
        int[] add = { r.U16(), r.U16(), r.U16(), r.U16(), r.U16(), r.U16() };   // str mag vit agi feat lucky
        int[] at = { 2, 1, 0, 3, 4, 5 };                                          // their places in Role.Attrs
        static int Stones(int v) => Enumerable.Range(1, Math.Max(0, v)).Sum(i => Math.Min(6, (i + 9) / 10));
        var role = s.Role;
        lock (role)
        {
            var cost = Enumerable.Range(0, 6).Select(i => Stones((int)role.Attrs[at[i]] + add[i]) - Stones((int)role.Attrs[at[i]])).ToArray();
            ushort Stone(int i) => (ushort)(Cfg("AttrStoneBegin", 0) + at[i]);
            bool ok = add.Sum() > 0 && add.Sum() <= role.Lv - role.Attrs.Sum() && Enumerable.Range(0, 6).All(i => CountOf(role, Stone(i)) >= cost[i]);
            if (ok) for (int i = 0; i < 6; i++) { role.Attrs[at[i]] += add[i]; if (cost[i] > 0) TakeItem(s, Stone(i), cost[i]); }
            var p = new PackWriter(0x35, 0x4D).U8(ok ? 1 : 0);
            foreach (int i in at) p.F32(role.Attrs[i]);
            return p;
        }
    }

    // ---- I6 break down, I10 compound, I11 practice ----

    /// <summary>Breaks a bag's equipment into ore of its level (1 + lv/10 pieces of the ore of
    /// grade lv/10 + 1): u8 ok, u16 slot, u8 n, n × (type, count).</summary>
    PackWriter EquipSplit(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            if (!role.Items.TryGetValue(slot, out var it) || !it.IsEquip || !InBag(slot)) return new PackWriter(0x35, 0x15).U8(0);
            int grade = Math.Clamp(it.Lv / 10 + 1, 1, 6), n = 1 + it.Lv / 10;
            ushort ore = (ushort)(12001 + grade);
            TakeSlot(role, slot, 1, s.Then);
            AddItem(s, ore, n);
            return new PackWriter(0x35, 0x15).U8(1).U16(slot).U8(1).U16(ore).U16(n);
        }
    }

    /// <summary>Compounds num of the material into meltingConfig's toItem: stuffMergeNeedCount of it
    /// and stuffMergeNeedCoin coins each. u8 ok, u16 type made, u16 count.</summary>
    PackWriter Compound(GameSession s, PackReader r)
    {
        ushort typeId = r.U16(), num = r.U16();
        var role = s.Role;
        lock (role)
        {
            var to = db.Get("meltingConfig")?["dMeltingItem"]?[typeId.ToString()]?["toItem"];
            int need = Cfg("stuffMergeNeedCount", 3) * num, coins = Cfg("stuffMergeNeedCoin", 100) * num;
            if (to == null || num == 0 || CountOf(role, typeId) < need || role.Coins < coins) return new PackWriter(0x35, 0x10).U8(0);
            ushort made = (ushort)(int)to;
            TakeItem(s, typeId, need);
            if (!AddItem(s, made, num)) { AddItem(s, typeId, need); return new PackWriter(0x35, 0x10).U8(0); }
            Pay(s, coins, 0);
            return new PackWriter(0x35, 0x10).U8(1).U16(made).U16(num);
        }
    }

    /// <summary>Practice (UI_KongFuStudy_Panel): one of the level's needItem from the slot counts one
    /// practice; a nonzero `price` buys that many practices at weaponLearnConfig's price in diamonds.
    /// Refused past the last level. u8 ok, u16 practice count.</summary>
    PackWriter PracticeUp(GameSession s, PackReader r)
    {
        ushort slot = r.U16(), buy = r.U16();
        var role = s.Role;
        lock (role)
        {
            var ls = (db.Get("weaponLearnConfig")?["lsWeapinLearnConfig"] as JsonArray)?.Select(e => e["needItem"]).ToList() ?? new List<JsonNode>();
            var next = ls.FirstOrDefault(n => (int)n["count"] > role.Practice);
            int cost = buy * ((int?)db.Get("weaponLearnConfig")?["price"] ?? 2);
            bool ok = next != null && (buy > 0 ? role.Diamond >= cost
                : role.Items.TryGetValue(slot, out var it) && InBag(slot) && it.TypeId == (int)next["typeId"] && TakeSlot(role, slot, 1, s.Then));
            if (!ok) return new PackWriter(0x35, 0x02).U8(0);
            if (buy > 0) { role.Diamond -= cost; s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond)); }
            role.Practice += Math.Max(1, (int)buy);
            return new PackWriter(0x35, 0x02).U8(1).U16(role.Practice);
        }
    }

    // ---- I7 the blacksmith ----

    /// <summary>Makes equipMakeBook's item from the book in a bag slot, for its materials, coins and stamina;
    /// a weapon comes with one or two random skill strengthens (FuncA-G) at level 0. u8 ok, u16 book,
    /// u16 item made, u8 its colour.</summary>
    PackWriter MakeEquip(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x16).U8(0);
        lock (role)
        {
            if (!role.Items.TryGetValue(slot, out var book) || !InBag(slot)) return fail;
            var cfg = db.Get("equipMakeBook")?[book.TypeId.ToString()];
            if (cfg == null) return fail;
            var need = (cfg["lsNeedItem"] as JsonArray).Select(n => ((ushort)(int)n["typeId"], (int)n["count"])).ToList();
            int coins = (int)cfg["needCoins"], fatigue = (int)cfg["needFatigue"];
            world.Regain(s.Account, role);
            if (role.Coins < coins || role.Strength < fatigue || need.Any(n => CountOf(role, n.Item1) < n.Item2) || FreeBagSlot(role) < 0) return fail;
            ushort bookType = book.TypeId, made = (ushort)(int)cfg["toItemTypeId"];
            TakeSlot(role, slot, 1, s.Send);   // ahead of the reply, whose handler shows the book, ore and stamina left
            foreach (var (t, c) in need) TakeItem(role, t, c, s.Send);
            role.Strength -= fatigue;
            s.Send(new PackWriter(0x37, 0x11).U16(role.Strength).U64(role.FatigueTime).U16(Math.Max(0, 1 + db.VipLv(s.Account.VipExp) - role.StrengthBuys)));
            var pushes = new List<PackWriter>();
            AddItem(role, made, 1, pushes.Add);
            var it = role.Items.Values.Last(i => i.TypeId == made);
            if (it.IType == 1) { lock (Rnd) { it.Attr[2] = (byte)(81 + Rnd.Next(7)); if (Rnd.Next(2) == 1) it.Attr[3] = (byte)(81 + Rnd.Next(7)); } }
            it.Maker = role.Name;
            s.Then(ItemPush(it));
            Pay(s, coins, 0);
            int colour = it.Attr.Skip(2).Count(a => a != 0);   // equipInfo.getItemColor: two skills and a base at its maximum make 3
            return new PackWriter(0x35, 0x16).U8(1).U16(bookType).U16(made).U8(colour + (colour >= 2 && BaseAtMax(it) ? 1 : 0));
        }
    }

    /// <summary>Raises a weapon's skill strengthen `idx` (1, 2) one level, up to its level's tens, for weaponStrengthenConfig's
    /// scrolls (lv/10) and two stones (needStone + level), and strengthenNeedCoins; refused past the
    /// weapon's strengthens (GameData.getWeaponStrongCount). u8 ok; then 0x37/12.</summary>
    PackWriter Strengthen(GameSession s, PackReader r)
    {
        ushort slot = r.U16(); byte idx = r.U8();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x13).U8(0);
        lock (role)
        {
            if (!role.Items.TryGetValue(slot, out var w) || w.IType != 1 || idx < 1 || idx > 2 || w.Attr[idx + 1] == 0) return fail;
            var cfg = db.Get("weaponStrengthenConfig");
            string func = ((ATTR)w.Attr[idx + 1]).ToString();
            int lv = w.Val[idx + 1], coins = Cfg("strengthenNeedCoins", 1000);
            ushort scroll = (ushort)((int?)cfg?["dAttrTypeNeedItem"]?[func] ?? 0), stone = (ushort)(((int?)cfg?["needStone"] ?? 0) + Math.Min(lv, 5));
            int left = 2 * (w.Lv / 10 + 1) + (BaseAtMax(w) ? 1 : 0) - w.Val[2] - w.Val[3];   // a base attribute at its maximum allows one more
            if (scroll == 0 || left <= 0 || lv >= w.Lv / 10 || role.Coins < coins || CountOf(role, scroll) < w.Lv / 10 || CountOf(role, stone) < 2) return fail;
            TakeItem(s, scroll, w.Lv / 10); TakeItem(s, stone, 2);
            w.Val[idx + 1]++;
            Pay(s, coins, 0);
            s.Then(AttrPush(w));
            return new PackWriter(0x35, 0x13).U8(1);
        }
    }
    bool BaseAtMax(Item w) => db.Get("EquipAttrRange")?[w.TypeId.ToString()] is { } range
        && (w.Val[0] >= (int)range["attr1"]["maxVal"] || w.Val[1] >= (int)range["attr2"]["maxVal"]);
    enum ATTR : byte { FuncA = 81, FuncB, FuncC, FuncD, FuncE, FuncF, FuncG }

    static PackWriter AttrPush(Item w)
    {
        var p = new PackWriter(0x37, 0x12).U16(w.Slot);
        for (int i = 0; i < 4; i++) p.U16(w.Val[i]).U8(w.Attr[i]);
        return p;
    }

    /// <summary>Draws a weapon's base attributes again within EquipAttrRange, for GameData's
    /// 10 × (resets today + 1) diamonds. u8 ok; then 0x37/12.</summary>
    PackWriter ResetAttr(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            int today = (int)(World.Now / 86400);
            if (role.WeaponResetDay != today) { role.WeaponResetDay = today; role.WeaponResets = 0; }
            int cost = 10 * (role.WeaponResets + 1);
            var range = role.Items.TryGetValue(slot, out var w) ? db.Get("EquipAttrRange")?[w.TypeId.ToString()] : null;
            if (range == null || role.Diamond < cost) return new PackWriter(0x35, 0x14).U8(0);
            for (int k = 0; k < 2; k++)
                lock (Rnd) w.Val[k] = (short)Rnd.Next((int)range["attr" + (k + 1)]["minVal"], (int)range["attr" + (k + 1)]["maxVal"] + 1);
            role.Diamond -= cost; role.WeaponResets++;
            s.Send(new PackWriter(0x37, 0x0F).U32(role.Diamond));
            s.Then(AttrPush(w));
            return new PackWriter(0x35, 0x14).U8(1);
        }
    }

    /// <summary>Weapon resets made today (0x31/2A).</summary>
    PackWriter WeaponResets(GameSession s, PackReader r) =>
        P(0x2A).U8(s.Role.WeaponResetDay == (int)(World.Now / 86400) ? s.Role.WeaponResets : 0);

    /// <summary>One quality level more, up to the piece's level, on a piece of equipment for
    /// strengthenNeedCoins × the new level (GameData.getEquipQualityUpNeedCoins) and one ore of the new
    /// level's tens (WeaponQuality: 12002 on for weapons, 12022 on for the rest, five grades). u8 ok; then 0x37/13.</summary>
    PackWriter QualityUp(GameSession s, PackReader r)
    {
        ushort slot = r.U8();
        var role = s.Role;
        lock (role)
        {
            int cost = Cfg("strengthenNeedCoins", 1000) * ((role.Items.TryGetValue(slot, out var e) ? e.Quality : 0) + 1);
            ushort ore = (ushort)((e?.IType == 1 ? 12002 : 12022) + Math.Min(5, ((e?.Quality ?? 0) + 1) / 10));
            if (e == null || !e.IsEquip || e.Quality >= e.Lv || role.Coins < cost || !TakeItem(s, ore, 1)) return new PackWriter(0x35, 0x24).U8(0);
            e.Quality++;
            Pay(s, cost, 0);
            s.Then(new PackWriter(0x37, 0x13).U16(slot).U16(e.Quality));
            return new PackWriter(0x35, 0x24).U8(1);
        }
    }

    /// <summary>Inherit (WeaponInheritScript): moves a worn or bag piece's quality level onto another of the
    /// same kind, of its level or higher and of lower quality, for strengthenNeedCoins × that level
    /// (GameData.getEquipQualityMoveToNeedCoins): the source drops to 0. u8 ok; then 0x37/13 for both.</summary>
    PackWriter QualityMove(GameSession s, PackReader r)
    {
        ushort from = r.U8(), to = r.U8();
        var role = s.Role;
        lock (role)
        {
            role.Items.TryGetValue(from, out var a); role.Items.TryGetValue(to, out var b);
            int cost = Cfg("strengthenNeedCoins", 1000) * (a?.Quality ?? 0);
            int end = Cfg("bagIndexBegin", 20) + Cfg("maxBagCount", 40);
            if (a == null || b == null || from == to || from >= end || to >= end || !a.IsEquip || !b.IsEquip || a.IType != b.IType
                || a.Lv > b.Lv || a.Quality <= b.Quality || role.Coins < cost)
                return new PackWriter(0x35, 0x25).U8(0);
            b.Quality = a.Quality; a.Quality = 0;
            Pay(s, cost, 0);
            s.Then(new PackWriter(0x37, 0x13).U16(from).U16(0)); s.Then(new PackWriter(0x37, 0x13).U16(to).U16(b.Quality));
            return new PackWriter(0x35, 0x25).U8(1);
        }
    }

    // ---- I5 soul binding ----

    /// <summary>0x31/2D: the hold and the bound weapons, as QihunEntry lays each out (the weapon's own values:
    /// the client scales them by the hold, playerAttr.cs).</summary>
    PackWriter QihunInfo(GameSession s, PackReader r)
    {
        var p = P(0x2D).U32(s.Role.QihunCoef).U8(s.Role.Qihun.Count);
        foreach (var (lv, w) in s.Role.Qihun) QihunEntry(p, lv, w);
        return p;
    }
    static void QihunEntry(PackWriter p, byte lv, Item w)
    {
        p.U8(lv).U16(w.TypeId);
        for (int k = 0; k < 2; k++) p.U16(w.Val[k]).U8(w.Attr[k]);
    }

    /// <summary>Binds the worn weapon (level 10 and up) into the soul level of its tens, replacing what
    /// was there; the weapon is used up. u8 ok, then the entry.</summary>
    PackWriter Qihun(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            if (!role.Items.TryGetValue(1, out var w) || w.Lv < 10) return new PackWriter(0x35, 0x0E).U8(0);
            byte lv = (byte)(w.Lv / 10 * 10);
            role.Qihun[lv] = w;
            role.Items.Remove(1); role.Weapon = 0;
            s.Then(CountPush(1, 0));
            var p = new PackWriter(0x35, 0x0E).U8(1);
            QihunEntry(p, lv, w);
            return p;
        }
    }

    /// <summary>Uses a soul stone from a bag slot: its itemDes effect is added to the hold, up to 60.
    /// u8 ok, u32 hold.</summary>
    PackWriter QihunStone(GameSession s, PackReader r)
    {
        ushort slot = r.U16();
        var role = s.Role;
        lock (role)
        {
            int effect = role.Items.TryGetValue(slot, out var st) && InBag(slot) && (string)Des(st.TypeId)?["func"] == "功能: 用于器魂强化" ? (int)Des(st.TypeId)["effect"] : 0;
            if (effect == 0 || role.QihunCoef >= 60) return new PackWriter(0x35, 0x18).U8(0);
            TakeSlot(role, slot, 1, s.Then);
            role.QihunCoef = (uint)Math.Min(60, role.QihunCoef + effect);
            return new PackWriter(0x35, 0x18).U8(1).U32(role.QihunCoef);
        }
    }
}
