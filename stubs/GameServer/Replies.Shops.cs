// Stands in for the game server's shops and payments: NPC shops, the player exchange, the coin order
// market, buying stamina, VIP boxes, and the recharge orders the payment page takes. The billing
// side never pays: an order stays unpaid unless a test's own call (StandInServer.MarkPaid) says so.
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Replies
{
    partial void Shops()
    {
        On(0x35, 0x22, ShopBuy);
        On(0x35, 0x21, ShopSell);
        On(0x33, 0x01, TradeItem);
        On(0x33, 0x04, TradeInfo);
        On(0x35, 0x05, PutOnSale);
        On(0x35, 0x0B, ExchangeBuy);
        On(0x35, 0x0C, TakeTradeCoins);
        On(0x35, 0x0D, (s, r) => OwnListing(s, r, 0x0D, l => l.State == 0, l => l.State = 2));   // put off: TRADESTATE_TIMEOUT
        On(0x35, 0x07, (s, r) => OwnListing(s, r, 0x07, l => l.State == 2, l => { l.State = 0; l.End = World.Now + db.Config("tradeKeepTime", 86400); }));
        On(0x35, 0x09, (s, r) => OwnListing(s, r, 0x09, l => ReturnItem(s, l.Item, l.Count), l => { lock (world.Listings) world.Listings.Remove(l); }));
        On(0x35, 0x12, BuyStrength);
        On(0x35, 0x4E, BuyVipBox);
        On(0x35, 0x4F, SellCoins);
        On(0x35, 0x50, TakeBackCoins);
        On(0x35, 0x11, BuyCoins);
    }

    // ---- K1, K5 shops ----

    /// <summary>The shop's entry for a type: dataDefine.SHOP 0 the NPC shops (shopItemConfig, GroceriesConfig),
    /// 1 the arena shop (PKShopConfig), 2 the board-game shop (RMShopConfig).</summary>
    JsonNode ShopEntry(int shop, int typeId)
    {
        string[] tables = shop == 0 ? new[] { "shopItemConfig", "GroceriesConfig" } : shop == 1 ? new[] { "PKShopConfig" } : shop == 2 ? new[] { "RMShopConfig" } : new string[0];
        return tables.SelectMany(t => (db.Get(t) as JsonObject)?.SelectMany(c => c.Value as JsonArray ?? new JsonArray()) ?? Enumerable.Empty<JsonNode>())
            .FirstOrDefault(e => (int?)e?["typeId"] == typeId);
    }

    /// <summary>Buys cnt of a shop's type at the table's price (the request's price and kind must match it;
    /// equipment one at a time), paid in coins (0x37/01) or diamonds (0x37/0F), into the bag (0x37/04).
    /// Reply u8 1, type, count; u8 0 when money is short, the bag is full or the shop has no such ware.</summary>
    PackWriter ShopBuy(GameSession s, PackReader r)
    {
        byte shop = r.U8(); ushort typeId = r.U16(), cnt = r.U16(); int price = (int)r.U32(); byte kind = r.U8();
        var e = ShopEntry(shop, typeId);
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x22).U8(0);
        lock (role)
        {
            int cost = price * cnt;
            if (e == null || (int)e["price"] != price || (int)e["pType"] != kind || cnt == 0 || (bool?)e["isEquip"] == true && cnt != 1) return fail;
            if (kind == 1 ? role.Coins < cost : kind == 2 ? role.Diamond < cost : !ShopCurrency(s, kind, cost, false)) return fail;
            if (!AddItem(role, typeId, cnt, s.Then)) return fail;
            if (kind == 1) { role.Coins -= cost; s.Then(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            else if (kind == 2) { role.Diamond -= cost; s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond)); }
            else ShopCurrency(s, kind, cost, true);
            return new PackWriter(0x35, 0x22).U8(1).U16(typeId).U16(cnt);
        }
    }

    /// <summary>Arena coins (3, push 0x37/03) and board-game points (4, push 0x37/2D): whether the role has
    /// cost of them, and when take is set, takes them.</summary>
    bool ShopCurrency(GameSession s, byte kind, int cost, bool take)
    {
        var role = s.Role;
        int have = kind == 3 ? role.ArenaCoins : kind == 4 ? role.BoardScore : 0;
        if (kind < 3 || kind > 4 || have < cost) return false;
        if (!take) return true;
        if (kind == 3) { role.ArenaCoins -= cost; s.Then(new PackWriter(0x37, 0x03).U32(role.ArenaCoins)); }
        else { role.BoardScore -= cost; s.Then(new PackWriter(0x37, 0x2D).U32(role.BoardScore)); }
        return true;
    }

    /// <summary>Sells count of a bag slot at the item's price in coins. The slot's new count (0x37/02) and the
    /// coins (0x37/01) go before the reply, which the panel reads against its bag. u8 1, or 0 when the slot
    /// holds fewer or the item has no price.</summary>
    PackWriter ShopSell(GameSession s, PackReader r)
    {
        ushort slot = r.U16(), count = r.U16();
        var role = s.Role;
        lock (role)
        {
            role.Items.TryGetValue(slot, out var it);
            bool ok = it != null && it.Price > 0 && count > 0 && slot >= db.Config("bagIndexBegin", 20)
                      && slot < db.Config("bagIndexBegin", 20) + db.Config("maxBagCount", 40) && TakeSlot(role, slot, count, s.Send);
            if (ok) { role.Coins += it.Price * count; s.Send(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            return new PackWriter(0x35, 0x21).U8(ok ? 1 : 0);
        }
    }

    /// <summary>Buys are counted a day: one plus the VIP level.</summary>
    int StrengthBuysLeft(Account a, Role role)
    {
        int today = (int)(World.Now / 86400);
        if (role.StrengthBuysDay != today) { role.StrengthBuysDay = today; role.StrengthBuys = 0; }
        return Math.Max(0, 1 + db.VipLv(a.VipExp) - role.StrengthBuys);
    }

    /// <summary>buyFatigue stamina for buyFatigueNeedDiamond diamonds, while buys are left today: u8 1 and
    /// the pushes of diamonds (0x37/0F) and stamina (0x37/11), else u8 0.</summary>
    PackWriter BuyStrength(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            world.Regain(s.Account, role);
            int left = StrengthBuysLeft(s.Account, role), cost = db.Config("buyFatigueNeedDiamond", 20);
            bool ok = left > 0 && role.Diamond >= cost;
            if (ok)
            {
                role.Diamond -= cost; role.Strength += db.Config("buyFatigue", 50); role.StrengthBuys++;
                s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
                s.Then(new PackWriter(0x37, 0x11).U16(role.Strength).U64(role.FatigueTime).U16(left - 1));
            }
            return new PackWriter(0x35, 0x12).U8(ok ? 1 : 0);
        }
    }

    /// <summary>The VIP box of a level (VipPrivilege): once per role, at or above that VIP level, for its
    /// price in diamonds (0x37/0F), its items into the bag (0x37/04; refused when the bag has too few free
    /// slots). Reply u8 1/0 and the level.</summary>
    PackWriter BuyVipBox(GameSession s, PackReader r)
    {
        byte lv = r.U8();
        var box = db.Get("VipPrivilege")?[lv.ToString()];
        var role = s.Role;
        lock (role)
        {
            int price = (int?)box?["price"] ?? 0;
            var items = (box?["Items"] as JsonObject)?.FirstOrDefault().Value as JsonArray ?? new JsonArray();
            int free = Enumerable.Range(db.Config("bagIndexBegin", 20), db.Config("maxBagCount", 40)).Count(i => !role.Items.ContainsKey((ushort)i));
            bool ok = box != null && lv >= 1 && lv <= role.VipBoxes.Length && !role.VipBoxes[lv - 1]
                      && db.VipLv(s.Account.VipExp) >= lv && role.Diamond >= price && free >= items.Count;
            if (ok)
            {
                role.VipBoxes[lv - 1] = true;
                role.Diamond -= price;
                s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
                foreach (var it in items) AddItem(role, (ushort)(int)it["typeId"], (int)it["count"], s.Then);
            }
            return new PackWriter(0x35, 0x4E).U8(ok ? 1 : 0).U8(lv);
        }
    }

    // ---- K2 the player exchange: listings of bag items, sold for coins less tradeWithdrawDeposit ----

    /// <summary>A listing as the role sees it: past its end time a waiting one has run out (TRADESTATE_TIMEOUT).</summary>
    static byte ListingState(Listing l) => l.State == 0 && l.End <= World.Now ? (byte)2 : l.State;
    List<Listing> ListingsOf(Role r) { lock (world.Listings) return world.Listings.Where(l => l.Seller == r).ToList(); }

    /// <summary>0x31/15: coins waiting to be taken, then the role's listings (id, count, end, price, state).</summary>
    PackWriter SaleItems(GameSession s, PackReader r)
    {
        var ls = ListingsOf(s.Role);
        var p = new PackWriter(0x31, 0x15).U32(s.Role.TradeCoins).U8(ls.Count);
        foreach (var l in ls) p.U32(l.Id).U16(l.Count).U64(l.End).U32(l.Price).U8(ListingState(l));
        return p;
    }

    /// <summary>0x31/16: ids of the other sellers' running listings of an item kind, 21 from the index on.</summary>
    PackWriter ExchangeItems(GameSession s, PackReader r)
    {
        byte type = r.U8(); int from = (int)r.U32();
        List<uint> ids;
        lock (world.Listings) ids = world.Listings.Where(l => l.Seller != s.Role && ListingState(l) == 0 && l.Item.IType == type)
            .Skip(from).Take(21).Select(l => l.Id).ToList();
        var p = new PackWriter(0x31, 0x16).U8(ids.Count);
        foreach (uint id in ids) p.U32(id);
        return p;
    }

    Listing ListingById(uint id) { lock (world.Listings) return world.Listings.FirstOrDefault(l => l.Id == id); }

    /// <summary>0x33/01: a listed item by the listing's id, laid out as fn_0x33_0x01 reads it.</summary>
    PackWriter TradeItem(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var it = ListingById(id)?.Item ?? new Item();
        var p = new PackWriter(0x33, 0x01).U32(id).U8(it.IsEquip ? 1 : 0).U8(it.IType).U16(it.TypeId);
        if (!it.IsEquip) return p;
        p.U8(it.Job).U16(it.Lv);
        for (int i = 0; i < 4; i++) p.U16(it.Val[i]).U8(it.Attr[i]);
        return p.U16(it.Quality).Str(it.Maker);
    }

    /// <summary>0x33/04: a listing for buyers: id, colour, strengthening, type, count left, item id, price, end.</summary>
    PackWriter TradeInfo(GameSession s, PackReader r)
    {
        uint id = r.U32();
        var l = ListingById(id);
        return new PackWriter(0x33, 0x04).U32(id).U8(0).U8(0).U16(l?.Item.TypeId ?? 0).U16(l?.Count ?? 0).U32(id).U32(l?.Price ?? 0).U64(l?.End ?? 0);
    }

    /// <summary>Lists count of a bag slot at a unit price, for tradeKeepTime: members only (month card running),
    /// as many listings as the panel opens for the VIP level. The bag's count (0x37/02) goes first.
    /// Reply u8 1, id, count, type, price.</summary>
    PackWriter PutOnSale(GameSession s, PackReader r)
    {
        ushort slot = r.U16(); short count = (short)r.U16(); int price = (int)r.U32();
        var role = s.Role;
        int vip = db.VipLv(s.Account.VipExp);
        int open = vip == 0 ? 0 : Math.Min(5, vip / 3 + 1);          // UI_Exchange_Panel.setOpenItems: VIP 1-2 one, then one more every 3 levels
        lock (role)
        {
            role.Items.TryGetValue(slot, out var it);
            if (it == null || !InBag(slot) || count <= 0 || price <= 0 || s.Account.VipEndTime <= World.Now || ListingsOf(role).Count >= open)
                return new PackWriter(0x35, 0x05).U8(0);
            var copy = it.IsEquip ? it : new Item { TypeId = it.TypeId, IType = it.IType, Price = it.Price };
            if (!TakeSlot(role, slot, count, s.Send)) return new PackWriter(0x35, 0x05).U8(0);
            var l = new Listing { Seller = role, Item = copy, Count = count, Price = price, End = World.Now + db.Config("tradeKeepTime", 86400) };
            lock (world.Listings) { l.Id = world.NextListing++; world.Listings.Add(l); }
            return new PackWriter(0x35, 0x05).U8(1).U32(l.Id).U16(count).U16(it.TypeId).U32(price);
        }
    }

    /// <summary>Puts a listed item back in a bag: the same piece of equipment into a free slot, else onto the stack.</summary>
    bool ReturnItem(GameSession s, Item it, int count)
    {
        var role = s.Role;
        lock (role)
        {
            if (!it.IsEquip) return AddItem(role, it.TypeId, count, s.Send);
            int slot = FreeBagSlot(role);
            if (slot < 0) return false;
            it.Slot = (ushort)slot; it.Count = 1; role.Items[it.Slot] = it;
            s.Send(ItemPush(it));
            return true;
        }
    }

    /// <summary>Buys count of another seller's running listing at its price: coins (0x37/01), the item into the
    /// bag, the seller's takings less tradeWithdrawDeposit. Reply u8 1, id, type, u8 count left.</summary>
    PackWriter ExchangeBuy(GameSession s, PackReader r)
    {
        uint id = r.U32(); ushort typeId = r.U16(); short count = (short)r.U16(); int price = (int)r.U32();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x0B).U8(0);
        lock (world.Listings) lock (role)
        {
            var l = world.Listings.FirstOrDefault(x => x.Id == id);
            int cost = price * count;
            if (l == null || l.Seller == role || ListingState(l) != 0 || l.Item.TypeId != typeId || l.Price != price || count <= 0 || count > l.Count
                || role.Coins < cost || l.Item.IsEquip && FreeBagSlot(role) < 0) return fail;
            if (!ReturnItem(s, l.Item, count)) return fail;
            role.Coins -= cost;
            s.Send(new PackWriter(0x37, 0x01).U32(role.Coins));
            l.Count -= count;
            if (l.Count == 0) world.Listings.Remove(l);
            double fee = 0.1;
            try { fee = db.Get("configInfo")?["tradeWithdrawDeposit"]?.GetValue<double>() ?? 0.1; } catch { }
            lock (l.Seller) l.Seller.TradeCoins += (int)(cost * (1 - fee));
            return new PackWriter(0x35, 0x0B).U8(1).U32(id).U16(typeId).U8(l.Count);
        }
    }

    /// <summary>Takes the exchange's takings into coins (0x37/01); u8 0 when there are none.</summary>
    PackWriter TakeTradeCoins(GameSession s, PackReader r)
    {
        var role = s.Role;
        lock (role)
        {
            int c = role.TradeCoins;
            if (c <= 0) return new PackWriter(0x35, 0x0C).U8(0);
            role.TradeCoins = 0; role.Coins += c;
            s.Then(new PackWriter(0x37, 0x01).U32(role.Coins));
            return new PackWriter(0x35, 0x0C).U8(1).U32(c);
        }
    }

    /// <summary>Put off (0x0D), sell again (0x07) or take back (0x09) one of the role's listings, when its
    /// state allows. Reply u8 1 and the id, or u8 0.</summary>
    PackWriter OwnListing(GameSession s, PackReader r, byte sub, Func<Listing, bool> can, Action<Listing> act)
    {
        uint id = r.U32();
        var l = ListingById(id);
        if (l != null && l.End <= World.Now && l.State == 0) l.State = 2;
        bool ok = l != null && l.Seller == s.Role && can(l);
        if (ok) act(l);
        return ok ? new PackWriter(0x35, sub).U8(1).U32(id) : new PackWriter(0x35, sub).U8(0);
    }

    // ---- K3 the coin order market: a lot is `ratio` coins for one diamond (GameData.getEarningsOfCoins) ----

    List<CoinOrder> OrdersOf(Role r) { lock (world.CoinOrders) return world.CoinOrders.Where(o => o.Seller == r).ToList(); }
    int LotsOf(Role r) => OrdersOf(r).Sum(o => o.Count);
    int LotsAt(Role r, int ratio) => OrdersOf(r).Where(o => o.Ratio == ratio).Sum(o => o.Count);

    /// <summary>0x31/1E: the other sellers' lots, summed by ratio, most coins a diamond first.</summary>
    PackWriter CoinOrders(GameSession s, PackReader r)
    {
        List<(int Ratio, int Count)> ls;
        lock (world.CoinOrders)
            ls = world.CoinOrders.Where(o => o.Seller != s.Role && o.Count > 0).GroupBy(o => o.Ratio)
                .Select(g => (g.Key, g.Sum(o => o.Count))).OrderByDescending(x => x.Item1).ToList();
        var p = new PackWriter(0x31, 0x1E).U16(ls.Count);
        foreach (var (ratio, count) in ls) p.U32(ratio).U16(count);
        return p;
    }

    /// <summary>0x31/23: the lots the role has on sale, then each ratio with its lots.</summary>
    PackWriter SelfCoinOrders(GameSession s, PackReader r)
    {
        var ls = OrdersOf(s.Role).GroupBy(o => o.Ratio).Select(g => (g.Key, g.Sum(o => o.Count))).ToList();
        var p = new PackWriter(0x31, 0x23).U16(ls.Sum(x => x.Item2)).U16(ls.Count);
        foreach (var (ratio, count) in ls) p.U32(ratio).U16(count);
        return p;
    }

    /// <summary>Lists count lots of ratio coins: VIP only, at most lsCoinsOrderCount[VIP-1] lots on sale,
    /// the coins paid at once (0x37/01). The panel's minus button stops at 10000; any positive ratio
    /// typed is taken. Reply u8 ok, ratio, the lots now at that ratio.</summary>
    PackWriter SellCoins(GameSession s, PackReader r)
    {
        int ratio = (int)r.U32(); ushort count = r.U16();
        var role = s.Role;
        int vip = db.VipLv(s.Account.VipExp);
        var limits = db.IntList(db.Get("configInfo")?["lsCoinsOrderCount"]);
        lock (world.CoinOrders) lock (role)     // market first, then roles, as BuyCoins
        {
            long cost = (long)ratio * count;
            bool ok = vip > 0 && ratio > 0 && count > 0 && LotsOf(role) + count <= limits.ElementAtOrDefault(Math.Min(vip, limits.Count) - 1)
                      && role.Coins >= cost;
            if (ok)
            {
                role.Coins -= (int)cost;
                world.CoinOrders.Add(new CoinOrder { Seller = role, Ratio = ratio, Count = count });
                s.Then(new PackWriter(0x37, 0x01).U32(role.Coins));
            }
            return new PackWriter(0x35, 0x4F).U8(ok ? 1 : 0).U32(ratio).U16(LotsAt(role, ratio));
        }
    }

    /// <summary>Takes back the role's unsold lots of a ratio, coins returned (0x37/01); u8 0 when none are left.</summary>
    PackWriter TakeBackCoins(GameSession s, PackReader r)
    {
        int ratio = (int)r.U32();
        var role = s.Role;
        lock (world.CoinOrders) lock (role)
        {
            int lots = LotsAt(role, ratio);
            world.CoinOrders.RemoveAll(o => o.Seller == role && o.Ratio == ratio);
            if (lots > 0) { role.Coins += ratio * lots; s.Then(new PackWriter(0x37, 0x01).U32(role.Coins)); }
            return new PackWriter(0x35, 0x50).U8(lots > 0 ? 1 : 0).U32(ratio);
        }
    }

    /// <summary>Buys count lots of ratio from the other sellers, oldest first: one diamond a lot (0x37/0F),
    /// ratio coins a lot (0x37/01); each seller gets its diamonds (0x37/0F to it). u8 0 when fewer lots are
    /// left or diamonds are short. Reply u8 ok, ratio, count.</summary>
    PackWriter BuyCoins(GameSession s, PackReader r)
    {
        int ratio = (int)r.U32(); ushort count = r.U16();
        var role = s.Role;
        var fail = new PackWriter(0x35, 0x11).U8(0).U32(ratio).U16(count);
        lock (world.CoinOrders)
        {
            var from = world.CoinOrders.Where(o => o.Seller != role && o.Ratio == ratio).ToList();
            lock (role) if (count == 0 || from.Sum(o => o.Count) < count || role.Diamond < count) return fail;
            int left = count;
            foreach (var o in from)
            {
                int n = Math.Min(left, o.Count);
                if (n == 0) break;
                o.Count -= n; left -= n;
                if (o.Count == 0) world.CoinOrders.Remove(o);
                lock (o.Seller) o.Seller.Diamond += n;
                s.Server.PushTo(o.Seller, new PackWriter(0x37, 0x0F).U32(o.Seller.Diamond));
            }
            lock (role)
            {
                role.Diamond -= count; role.Coins += ratio * count;
                s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
                s.Then(new PackWriter(0x37, 0x01).U32(role.Coins));
            }
        }
        return new PackWriter(0x35, 0x11).U8(1).U32(ratio).U16(count);
    }
}

/// <summary>Count of an item a role put on the exchange at a unit price; State is dataDefine.TRADESTATE.</summary>
sealed class Listing { public uint Id; public Role Seller; public Item Item; public short Count; public int Price; public long End; public byte State; }

sealed partial class Role { public int TradeCoins; }

/// <summary>Lots of coins a role put on the market, each sold for one diamond.</summary>
sealed class CoinOrder { public Role Seller; public int Ratio; public int Count; }

/// <summary>A recharge the payment page took: unpaid until the billing side says otherwise.</summary>
sealed class Order
{
    public string Id; public Role Role; public Account Account;
    public string Money; public bool MonthCard; public bool Paid;
}

sealed partial class World
{
    public readonly List<Order> Orders = new List<Order>();
    public readonly List<CoinOrder> CoinOrders = new List<CoinOrder>();
    public readonly List<Listing> Listings = new List<Listing>();
    public uint NextListing = 5001;
}

public sealed partial class StandInServer
{
    /// <summary>The payment page's order (money, player, type as UI_BuyDiamond_panel puts them in the
    /// address): kept unpaid; a moment later the game server hands it to the client's pay SDK
    /// (0x37/5A: the amount and the order string), which never reports a payment. Null for an unknown
    /// player or amount.</summary>
    internal string TakeOrder(Dictionary<string, string> f)
    {
        var role = uint.TryParse(f.GetValueOrDefault("player"), out uint id) ? world.RoleById(id) : null;
        string money = f.GetValueOrDefault("money", "");
        var buy = world.Db.Get("buyDiamondConfig");
        bool month = f.GetValueOrDefault("type") == world.Db.Get("configInfo")?["monthCard"]?.ToString()
                     && money == buy?["monthCard"]?.ToString();
        if (role == null || !float.TryParse(money, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float amount) || !month && buy?["dDiamondBuy"]?[money] == null) return null;
        var o = new Order { Role = role, Account = world.AccountOf(role), Money = money, MonthCard = month };
        lock (world.Orders) { o.Id = "R" + (10001 + world.Orders.Count); world.Orders.Add(o); }
        // Its own thread: a pool thread may be slow to come while the game's own work holds the pool.
        new Thread(() =>
        {
            Thread.Sleep(200);
            PushTo(role, new PackWriter(0x37, 0x5A).F32(amount).Str($"order={o.Id}&money={money}&type={(month ? "monthCard" : "diamond")}"));
        }) { IsBackground = true }.Start();
        return o.Id;
    }

    /// <summary>For tests only (no typed line, setting or page reaches it): the billing side reports the
    /// account's latest unpaid order paid. Diamonds (buyDiamondConfig) arrive as 0x37/5B, a month card
    /// adds its days to the membership (0x37/5C); either adds VIP experience, one a diamond bought or
    /// ten a yuan of a month card (0x37/5D). False when the account has no unpaid order.</summary>
    public bool MarkPaid(string account)
    {
        Order o;
        lock (world.Orders) o = world.Orders.LastOrDefault(x => !x.Paid && x.Account?.Name == account);
        if (o == null) return false;
        o.Paid = true;
        var buy = world.Db.Get("buyDiamondConfig");
        var a = o.Account; var role = o.Role;
        int exp;
        if (o.MonthCard)
        {
            int days = (int)(buy?["day"]?.GetValue<double>() ?? 30);
            lock (a) a.VipEndTime = Math.Max(a.VipEndTime, World.Now) + days * 86400L;
            PushTo(role, new PackWriter(0x37, 0x5C).U64(a.VipEndTime));
            exp = (int)(float.Parse(o.Money, System.Globalization.CultureInfo.InvariantCulture) * 10);
        }
        else
        {
            int diamonds = (int)buy["dDiamondBuy"][o.Money].GetValue<double>();
            lock (role) role.Diamond += diamonds;
            PushTo(role, new PackWriter(0x37, 0x5B).U32(diamonds));
            exp = diamonds;
        }
        lock (a) a.VipExp += exp;
        PushTo(role, new PackWriter(0x37, 0x5D).U32(a.VipExp));
        return true;
    }
}
