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
    public uint QihunCoef;
    public readonly SortedDictionary<byte, ushort> Qihun = new SortedDictionary<byte, ushort>();      // soul level -> item type bound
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
    bool InWarehouse(int slot) => slot >= Cfg("wareHouseIndexBegin", 60) && slot < Cfg("wareHouseIndexBegin", 60) + Cfg("maxWareHouseCount", 40);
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

    /// <summary>Coins and exp changes, with their pushes 0x37/01 and 0x37/15.</summary>
    static void Pay(GameSession s, int coins, int exp)
    {
        var r = s.Role;
        if (coins != 0) { r.Coins -= coins; s.Then(new PackWriter(0x37, 0x01).U32(r.Coins)); }
        if (exp != 0) { r.Exp -= exp; s.Then(new PackWriter(0x37, 0x15).U32(r.Exp).U16(r.Lv)); }
    }

    /// <summary>An operator's gift: count of the type into the account's first role's bag.</summary>
    internal string Give(StandInServer server, string account, ushort typeId, int count)
    {
        var role = world.Find(account)?.Roles.Values.FirstOrDefault();
        if (role == null) return "no role for " + account;
        var pushes = new List<PackWriter>();
        if (!AddItem(role, typeId, count, pushes.Add)) return "cannot give " + typeId + " (unknown type or bag full)";
        foreach (var p in pushes) server.PushTo(role, p);
        return $"gave {count} x {typeId} to {role.Name}";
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
            int page = (slot - Cfg("wareHouseIndexBegin", 60)) / 20;   // UI_Warehouse_Panel shows 20 cells a page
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
            int cost = need.Count == 0 ? 0 : need[Math.Clamp((int)role.Lv, 0, need.Count - 1)];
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
    /// level; refused past the role's level, or for too little exp or coins. u8 ok, u8 pos, u16 level.</summary>
    PackWriter SkillLvUp(GameSession s, PackReader r)
    {
        byte pos = r.U8();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x1B).U8(0);
        lock (role)
        {
            if (pos < 1 || pos > 8) return fail;
            short lv = role.Skills[pos - 1];
            var skills = db.Get("JobSkills")?[new[] { "", "JOB_JJ", "JOB_FY", "JOB_SR", "JOB_YH" }[Math.Min(role.Job, (byte)4)]] as JsonArray;
            string id = skills?.ElementAtOrDefault(pos - 1)?.ToString() ?? "";
            var cost = (db.Get("roleSkillConfig")?[id] as JsonArray)?.ElementAtOrDefault(Math.Min(lv, (db.Get("roleSkillConfig")?[id] as JsonArray)?.Count - 1 ?? 0));
            int coins = (int?)cost?["needCoins"] ?? 0, exp = (int?)cost?["needExp"] ?? 0;
            if (lv >= role.Lv || role.Exp < exp || role.Coins < coins) return fail;
            role.Skills[pos - 1]++;
            Pay(s, coins, exp);
            return new PackWriter(0x35, 0x1B).U8(1).U8(pos).U16(role.Skills[pos - 1]);
        }
    }

    /// <summary>Puts free points (level minus points put in) into str, mag, vit, agi, feat, lucky:
    /// u8 ok and the six totals in that order.</summary>
    PackWriter AttrPoints(GameSession s, PackReader r)
    {
        int[] add = { r.U16(), r.U16(), r.U16(), r.U16(), r.U16(), r.U16() };   // str mag vit agi feat lucky
        int[] at = { 2, 1, 0, 3, 4, 5 };                                          // their places in Role.Attrs
        var role = s.Role;
        lock (role)
        {
            bool ok = add.Sum() > 0 && add.Sum() <= role.Lv - role.Attrs.Sum();
            if (ok) for (int i = 0; i < 6; i++) role.Attrs[at[i]] += add[i];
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

    /// <summary>One practice: pays weaponLearnConfig's price in the slot's item (武学残卷) and counts one
    /// more practice, up to the last level's total. u8 ok, u16 practice count.</summary>
    PackWriter PracticeUp(GameSession s, PackReader r)
    {
        ushort slot = r.U16(), price = r.U16();
        var role = s.Role;
        lock (role)
        {
            var ls = db.Get("weaponLearnConfig")?["lsWeapinLearnConfig"] as JsonArray;
            int max = (int?)ls?.LastOrDefault()?["needItem"]?["count"] ?? 0;
            int cost = Math.Max(1, (int?)db.Get("weaponLearnConfig")?["price"] ?? 1);
            if (role.Practice >= max || !role.Items.TryGetValue(slot, out var it) || !InBag(slot) || !TakeSlot(role, slot, cost, s.Then))
                return new PackWriter(0x35, 0x02).U8(0);
            role.Practice++;
            return new PackWriter(0x35, 0x02).U8(1).U16(role.Practice);
        }
    }
}
