// Stands in for the game server's shops and payments: NPC shops, the player exchange, the coin order
// market, buying stamina, VIP boxes, and the recharge orders the payment page takes. The billing
// side never pays: an order stays unpaid unless a test's own call (StandInServer.MarkPaid) says so.
using System.Text.Json.Nodes;

namespace GameServer;

sealed partial class Replies
{
    partial void Shops()
    {
        On(0x35, 0x12, BuyStrength);
        On(0x35, 0x4E, BuyVipBox);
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
    /// price in diamonds (0x37/0F). Reply u8 1/0 and the level.</summary>
    PackWriter BuyVipBox(GameSession s, PackReader r)
    {
        byte lv = r.U8();
        var box = db.Get("VipPrivilege")?[lv.ToString()];
        var role = s.Role;
        lock (role)
        {
            int price = (int?)box?["price"] ?? 0;
            bool ok = box != null && lv >= 1 && lv <= role.VipBoxes.Length && !role.VipBoxes[lv - 1]
                      && db.VipLv(s.Account.VipExp) >= lv && role.Diamond >= price;
            if (ok)
            {
                role.VipBoxes[lv - 1] = true;
                role.Diamond -= price;
                s.Then(new PackWriter(0x37, 0x0F).U32(role.Diamond));
            }
            return new PackWriter(0x35, 0x4E).U8(ok ? 1 : 0).U8(lv);
        }
    }
}

/// <summary>A recharge the payment page took: unpaid until the billing side says otherwise.</summary>
sealed class Order
{
    public string Id; public Role Role; public Account Account;
    public string Money; public bool MonthCard; public bool Paid;
}

sealed partial class World
{
    public readonly List<Order> Orders = new List<Order>();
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
        if (role == null || !float.TryParse(money, out float amount) || !month && buy?["dDiamondBuy"]?[money] == null) return null;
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
            exp = (int)(float.Parse(o.Money) * 10);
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
