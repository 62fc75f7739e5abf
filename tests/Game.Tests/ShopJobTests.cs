/*
 * Plays shops, the exchange, the coin market, stamina, payment and VIP from a new role, clicking
 * panel paths read from the printed screen. Until polls the screen once a game second, since most
 * panels answer only after a round trip to the server. A role comes from InCity, which enters the
 * main city, or from InHall, which enters the practice hall with an optional level and arena
 * coins. A second role joins the first one's server to trade with it. Order takes an order through
 * the diamond page, and the test then settles it with MarkPaid, which returns true only while an
 * order waits.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

// Shops, exchange, coin market, stamina, payment and VIP (jobs K1-K5, O1-O4), from the program's start.
// Payments: the recharge page and the pay SDK never pay; only the test's own MarkPaid call does.
public class ShopJobTests
{
    /// <summary>
    /// Panel roots under UI Root; the tests append child paths to them.
    /// </summary>
    const string Main = "UI Root/UI_Main_Panel(Clone)", Vit = "UI Root/UI_BuyVit_Panel(Clone)",
        Diamond = "UI Root/UI_BuyDiamond_Panel(Clone)", VipInfo = "UI Root/UI_VipInfo_Panel(Clone)",
        Shop = "UI Root/UI_Shop_Panel(Clone)", Coin = "UI Root/UI_BuyCoin_Panel(Clone)",
        Ex = "UI Root/UI_Exchange_Panel(Clone)", Choose = "UI Root/UI_ItemChoose_Panel(Clone)";

    // Types the lines, then looks at the screen each game second until it shows the text.
    static string Until(Player p, string expected, params string[] lines)
    {
        for (int i = 0; ; i++)
        {
            // The lines end with a screen and a wait 0 whose echo this call awaits, so the
            // printout before it is complete when it is returned.
            string seen = p.Type("> wait 0", lines.Concat(new[] { "screen", "wait 0" }).ToArray());
            if (seen.Contains(expected)) return seen;
            // After 9 screens, the first plus 8 one-second waits, the test fails with the last
            // screen.
            if (i >= 8) throw new Xunit.Sdk.XunitException("expected \"" + expected + "\" in:\n" + seen);
            // Later rounds only wait, so the clicks are sent once and never repeated.
            lines = new[] { "wait 1" };
        }
    }

    // Whether the screen printed in seen shows the object at that path.
    static bool Shown(string seen, string path) => seen.Split('\n').Any(l => l.TrimEnd() == path || l.StartsWith(path + " "));

    // Taps the NPC where the screen shows it and opens its shop or exchange (the talk's second button).
    static void OpenShop(Player p, string npc, string button = "商店", string panel = Shop + "/buySell_script/itemNameLabel", string btn = "btn2")
    {
        // The NPC's screen position comes from its line: "MainScene/20501(Clone) @-18,344" would
        // give -18 and 344.
        var m = Regex.Match(Until(p, npc + "(Clone) @", "wait 0"), Regex.Escape(npc) + @"\(Clone\) @(-?\d+),(-?\d+)");
        // The tap walks there and opens the talk, whose button has to carry the label.
        Until(p, btn + "/Lab \"" + button + "\"", $"tap {m.Groups[1].Value} {m.Groups[2].Value}", "wait 4");
        // Clicking that button opens the panel, which by default is awaited through the shop's
        // item name.
        Until(p, panel, "click UI Root/UI_NPCTalk_Panel(Clone)/" + btn, "wait 6");
    }

    // A new role that enters the game in the practice hall, as one that left the game there (the main
    // task that opens its door is the tasks' job).
    // A level above 1 is the operator's, set before entering.
    static Player InHall(string account, Player first = null, int level = 1, bool hall = true, int arenaCoins = 0)
    {
        // When a first player is given, its server is shared, so the two roles can trade.
        var p = new Player(first?.Server);
        p.RegisterAndSignIn(account);
        p.CreateAndEnter(setup: r =>
        {
            // unchecked is needed because -10 does not fit a byte; it gives 246, and 102/-10 is
            // the practice hall.
            if (hall) r.MapId = MapId.Make(102, unchecked((byte)-10));
            // The level is set inside setup, before the role enters.
            if (level > 1) p.Server.Command($"level {account} {level}");
            r.ArenaCoins = arenaCoins;                                                      // won in arena fights
        });
        return p;
    }

    static Player InCity(string account, Player first = null)
    {
        var p = new Player(first?.Server);
        p.RegisterAndSignIn(account);
        p.CreateAndEnter();
        return p;
    }

    // Picks an amount on the diamond page: the page takes the order, the pay SDK is called, no diamonds.
    static void Order(Player p, string item)
    {
        // The printed pay SDK call shows the order was taken.
        Until(p, "开始调用", "click " + Diamond + item, "wait 1");
        // No waiting overlay is left on the diamond page.
        Assert.False(Shown(Until(p, Diamond, "wait 1"), "UI Root/ui_waiting(Clone)"));
    }

    [Fact]
    public void K1_SellTheKitAndBuyThreePotionsAtTheShopRefusedWithTooFewCoins()
    {
        using var p = InCity("shopk1");
        // The shop of the city NPC 20501.
        OpenShop(p, "MainScene/20501");
        string buy = "click " + Shop + "/buySell_script/btn", add = "click " + Shop + "/buySell_script/AddBtn";
        Until(p, "铜钱不足!", buy, "wait 1");                                   // the iron weapon: 100 coins
        // Selling the weapon brings the coins to 20.
        Until(p, "selfCoinLabel \"20\"", "click " + Shop + "/BuySel_Menu/Btn_Sell", "wait 1", buy, "wait 1");   // the weapon
        Until(p, "selfCoinLabel \"30\"", buy, "wait 1");                       // one of the two potions
        // Back to buying, on the tab where the small stamina potion is awaited.
        Until(p, "itemNameLabel \"体力药水(小)\"", "click " + Shop + "/BuySel_Menu/Btn_Buy", "click " + Shop + "/药品", "wait 1");
        // Starting from 1, three adds and one minus give 3.
        string seen = Until(p, "progressLabel \"3/10\"", add, add, add, "click " + Shop + "/buySell_script/MinusBtn", "wait 0");
        Assert.False(Shown(seen, Shop + "/buySell_script/minusBtn") || Shown(seen, Shop + "/buySell_script/addBtn"));   // one pair of count buttons
        Until(p, "铜钱不足!", buy, "wait 1");                                   // 45 coins
        // 15 more coins make 45, the price of three potions.
        p.Server.Command("give shopk1 coins 15");
        seen = Until(p, "selfCoinLabel \"0\"", "wait 1", buy, "wait 1");
        // The main screen's gold shows the same 0.
        Assert.Contains("Data/Gold/lb_Content \"0\"", seen);
        // The kit's two potions, less the one sold, plus the three bought, give 4.
        Until(p, "packageItem(Clone)/numLabel \"4\"", "click " + Shop + "/BuySel_Menu/Btn_Sell", "wait 1");
    }

    // Pays for an amount on the diamond page (the test's own call) and goes back to the city.
    static void Paid(Player p, string account, string amount)
    {
        // LeftUp shows the amount list, whose item 6 is awaited.
        Until(p, Diamond + "/Right/Content/6", "click " + Main + "/Data/Diamond/btn_Plus", "wait 2", "click " + Diamond + "/LeftUp", "wait 1");
        // "month" picks the card's buy button; any other value picks an amount item.
        Order(p, amount == "month" ? "/CardInfo/Btn_Buy" : "/Right/Content/" + amount);
        // true shows that an order was waiting.
        Assert.True(p.Server.MarkPaid(account));
        // back closes the diamond page.
        Until(p, Main, "click " + Diamond + "/Top/back", "wait 1");
    }

    [Fact]
    public void K2_ListAnItemMembersOnlyPutItOffTakeItBackListAgainAndAnotherPlayerBuysIt()
    {
        using var a = InHall("shopk2a");
        // The exchange of NPC 20514 in the hall.
        OpenShop(a, "CityScene/20514", "兑换", Ex + "/btn_sale");
        // Bag slot 20 is the bag's first slot, as the bag range in GameDataTests shows.
        string bag = Ex + "/salePanel/backpackPanel/Grid/20", put = "click " + Choose + "/btn_Put";
        string[] choose = { "click " + bag, "click " + Ex + "/salePanel/btn_salething", "wait 1" };
        // The price field starts at 0.
        Until(a, Choose + "/input [0]", new[] { "click " + Ex + "/btn_sale", "wait 1" }.Concat(choose).ToArray());
        // A non-member is refused, though the price of 10 was taken.
        Assert.Contains(Choose + "/item/sale/price/val \"10\"", Until(a, "会员才可寄售商品", "type " + Choose + "/input 10", put, "wait 1"));
        Paid(a, "shopk2a", "month");                                                 // a month card: VIP 2, one listing
        // Cancel, then choose the item again, now as a member.
        Until(a, Choose + "/btn_Put", new[] { "click " + Choose + "/btn_Cancel", "wait 1" }.Concat(choose).ToArray());
        // The listing shows in the items panel as 5001.
        string slot = Ex + "/salePanel/itemsPanel/Grid/5001";
        Until(a, slot + "/price/val \"10\"", "type " + Choose + "/input 10", put, "wait 1");
        Until(a, "是否下架该物品?", "click " + slot, "wait 1");
        // Confirming puts it off sale: it stays listed, marked as not for sale.
        Until(a, slot + "/state \"未出售\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 1");
        Until(a, Ex + "/getBackOrReSale/btn_getBack", "click " + slot, "wait 1");
        // Taking it back returns it to bag slot 20; switching to buy and back to sale refreshes
        // the lists.
        Until(a, Ex + "/salePanel/backpackPanel/Grid/20", "click " + Ex + "/getBackOrReSale/btn_getBack", "wait 1", "click " + Ex + "/btn_buy", "click " + Ex + "/btn_sale", "wait 1");
        Until(a, Choose + "/btn_Put", choose);
        // Listed again, it gets a new number, 5002.
        Until(a, Ex + "/salePanel/itemsPanel/Grid/5002/price/val \"10\"", "type " + Choose + "/input 10", put, "wait 1");
        // The hall's grocery (20512): the kit's potions sold, ore bought.
        Until(a, Main, "click " + Ex + "/btn_close", "wait 1");
        OpenShop(a, "CityScene/20512");
        // Selling a potion makes 10 coins; buying ore then leaves 5.
        Until(a, "selfCoinLabel \"10\"", "click " + Shop + "/BuySel_Menu/Btn_Sell", "wait 1", "click " + Shop + "/buySell_script/btn", "wait 1");
        Until(a, "selfCoinLabel \"5\"", "click " + Shop + "/BuySel_Menu/Btn_Buy", "wait 1", "click " + Shop + "/buySell_script/btn", "wait 1");

        // Another player buys the listing: refused with too few coins, bought with its own weapon's coins.
        using var b = InHall("shopk2b", a);
        // The row of the second listing.
        string row = Ex + "/buyPanel/itemsPanel/Grid/5002";
        // Choosing the row, buying it and confirming on the choose panel.
        string[] buy = { "click " + row, "click " + Ex + "/buyPanel/btn_buything", "wait 1", "click " + Choose + "/btn_Right", "wait 1" };
        OpenShop(b, "CityScene/20514", "兑换", Ex + "/btn_sale");
        // The equip tab lists the spear.
        Until(b, row + "/name \"铁枪\"", "click " + Ex + "/btn_equip", "wait 1");
        // The second player has no coins yet.
        Until(b, "金币不足", buy);
        Until(b, Main, "click " + Choose + "/btn_Cancel", "click " + Ex + "/btn_close", "wait 1");
        OpenShop(b, "CityScene/20512");
        // Selling its weapon gives the second player 20 coins.
        Until(b, "selfCoinLabel \"20\"", "click " + Shop + "/BuySel_Menu/Btn_Sell", "wait 1", "click " + Shop + "/buySell_script/btn", "wait 1");
        Until(b, Main, "click " + Shop + "/BG/Btn_Close", "wait 1");
        OpenShop(b, "CityScene/20514", "兑换", Ex + "/btn_sale");
        Until(b, row + "/name \"铁枪\"", "click " + Ex + "/btn_equip", "wait 1");
        // Bought: 20 coins less the price of 10 leave 10.
        string seen = Until(b, Ex + "/buyPanel/coins/val \"10\"", buy);
        // The row is gone.
        Assert.False(Shown(seen, row));
        Until(b, Ex + "/salePanel/backpackPanel/Grid/20/icon", "click " + Ex + "/btn_sale", "wait 1");         // the spear, where the weapon was
        // The first player's shop panel is still open from the grocery.
        Until(a, Main, "click " + Shop + "/BG/Btn_Close", "wait 1");
        OpenShop(a, "CityScene/20514", "兑换", Ex + "/btn_sale");
        Until(a, Ex + "/salePanel/getCoins/coins/val \"9\"", "click " + Ex + "/btn_sale", "wait 1");    // 10 less tradeWithdrawDeposit
        // The 5 coins left plus the 9 taken out make 14.
        Until(a, "Data/Gold/lb_Content \"14\"", "click " + Ex + "/salePanel/btn_getCoins", "wait 1", "click " + Ex + "/btn_close", "wait 1");
    }

    [Fact]
    public void K3_CoinsListedTakenBackAndBoughtByAnotherPlayerForDiamondsVipOnly()
    {
        using var a = InCity("shopk3a");
        // Selling coins is refused without VIP.
        Until(a, "VIP才可寄卖", "click " + Main + "/Data/Gold/btn_Plus", "wait 2", "click " + Coin + "/btn_sell", "wait 1");
        // The mask closes the coin panel.
        Until(a, Main, "click " + Coin + "/mask", "wait 1");
        Paid(a, "shopk3a", "30");                                                   // VIP 2
        OpenShop(a, "MainScene/20501");
        // Selling the weapon gives the 20 coins to list.
        Until(a, "selfCoinLabel \"20\"", "click " + Shop + "/BuySel_Menu/Btn_Sell", "wait 1", "click " + Shop + "/buySell_script/btn", "wait 1");
        string[] list = { "click " + Coin + "/btn_sell", "wait 1", "type " + Coin + "/sellPanel/input 20", "click " + Coin + "/sellPanel/btn_ok", "wait 1" };
        // Listing all 20 leaves no coins.
        Until(a, "Data/Gold/lb_Content \"0\"", new[] { "click " + Shop + "/BG/Btn_Close", "click " + Main + "/Data/Gold/btn_Plus", "wait 2" }.Concat(list).ToArray());
        Until(a, "baseItem(Clone)/val \"20\"", "click " + Coin + "/btn_soldList", "wait 1");
        // Taking the listing back asks for confirmation.
        Until(a, "确定下架吗?", "click " + Coin + "/contentPanel/baseItem(Clone)/btn_getBack", "wait 1");
        // The 20 coins come back.
        Until(a, "Data/Gold/lb_Content \"20\"", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 1");
        // Listed again, for the second player to buy.
        Until(a, "Data/Gold/lb_Content \"0\"", list);

        using var b = InCity("shopk3b", a);
        // Paying item 6 gives 60 diamonds, as O1 shows.
        Paid(b, "shopk3b", "6");
        string row = Coin + "/contentPanel/baseItem(Clone)";
        // The second player sees the first one's listing of 20.
        Until(b, row + "/val \"20\"", "click " + Main + "/Data/Gold/btn_Plus", "wait 2");
        Until(b, row + "/buyPanel/get \"20\"", "click " + row + "/btn_buy", "wait 1");
        Until(b, "Data/Gold/lb_Content \"20\"", "click " + row + "/buyPanel/btn_ok", "wait 1");
        // 60 diamonds less the one paid.
        Until(b, "Data/Diamond/lb_Content \"59\"", "wait 0");
        // The 300 diamonds the seller paid for, plus the one from the buyer.
        Until(a, "Data/Diamond/lb_Content \"301\"", "wait 0");               // the seller's diamond
    }

    [Fact]
    public void K5_TheArenaShopWantsArenaCoinsAndTheBoardGameShopSellsForPoints()
    {
        // Level 12, left in the city, with 10 arena coins.
        using var a = InHall("shopk5a", level: 12, hall: false, arenaCoins: 10);
        const string F = "UI Root/UI_FightSport_Panel(Clone)";
        Until(a, F + "/Btn_Store", "tap -18 344", "wait 6");                           // the arena (20604)
        Until(a, Shop + "/buySell_script/itemNameLabel \"生命水(中)\"", "click " + F + "/Btn_Store", "wait 2");   // for 10
        // The shop shows all 10 arena coins.
        Until(a, "selfJJC_BLabel \"10\"", "wait 0");
        Until(a, "ItemParent/Item(Clone)/numLabel \"x1\"", "click " + Shop + "/buySell_script/btn", "wait 1");   // bought: the pick-up notice
        // Buying spent all 10.
        Until(a, "selfJJC_BLabel \"0\"", "wait 0");
        Until(a, "擂台币不足!", "click " + Shop + "/buySell_script/btn", "wait 1");     // all 10 spent

        using var b = InHall("shopk5b", a);
        const string B = "UI Root/UI_RichMan_Panel(Clone)";
        Paid(b, "shopk5b", "30");                                                     // VIP 2: the points shop opens from VIP 1
        // The board's talk button is btn3, and the board opens with three dice.
        OpenShop(b, "CityScene/20515", "出生地", B + "/numLabel \"3\"", "btn3");         // the board, three free dice
        Until(b, B + "/numLabel \"2\"", "click " + B + "/throwDiceBtn", "wait 5");     // a roll of 1-6 points
        string seen = Until(b, Shop + "/buySell_script/itemNameLabel \"体力药水(小)\"", "click " + B + "/shopBtn", "wait 2");
        // After one roll the points are 1 to 6, so a single digit is enough.
        int points = int.Parse(Regex.Match(seen, "selfYGF_BLabel \"(\\d)\"").Groups[1].Value);
        Until(b, "selfYGF_BLabel \"" + (points - 1) + "\"", "click " + Shop + "/buySell_script/btn", "wait 2");   // one point spent
    }

    [Fact]
    public void K4_BuyStaminaWithDiamondsOnceADay()
    {
        using var p = InCity("shopk4");
        // One stamina buy is left for the day.
        Until(p, Vit + "/CanBuyValue \"1\"", "click " + Main + "/Data/Strength/btn_Plus", "wait 1");
        // With no diamonds, the buy asks to recharge.
        Until(p, "元宝不足，是否前往充值", "click " + Vit + "/Btn_QR", "wait 1");
        // Confirming goes to the diamond page.
        Until(p, Diamond + "/Right/Content/6", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2");
        Order(p, "/Right/Content/6");
        Assert.True(p.Server.MarkPaid("shopk4"));
        // Paid: 60 diamonds.
        Until(p, "Data/Diamond/lb_Content \"60\"", "wait 1");
        // Back on the stamina panel, the buy now goes through.
        Until(p, "购买体力成功", "click " + Diamond + "/Top/back", "click " + Vit + "/Btn_QR", "wait 1");
        Until(p, "Data/Strength/lb_Content \"151/101\"", "click UI_MsgBox(Clone)/ConfirmButton", "wait 1");
        // The day's one buy is used up.
        Until(p, "兑换次数已达上限", "click " + Vit + "/Btn_QR", "wait 1");
    }

    [Fact]
    public void O1_ThePayPageNeverPaysAndOnlyAPaidOrderCredits()
    {
        using var p = InCity("shopo1");
        Until(p, Diamond + "/Right/Content/6", "click " + Main + "/Data/Diamond/btn_Plus", "wait 2");
        Assert.False(p.Server.MarkPaid("shopo1"));          // nothing ordered yet
        // The order is taken but not yet paid.
        Order(p, "/Right/Content/6");
        Assert.Contains("Data/Diamond/lb_Content \"0\"", Until(p, Diamond, "wait 2"));   // unpaid
        Assert.True(p.Server.MarkPaid("shopo1"));
        Assert.False(p.Server.MarkPaid("shopo1"));          // paid once only
        // The payment is credited: 60 diamonds and the success panel.
        string seen = Until(p, "Data/Diamond/lb_Content \"60\"", "wait 1");
        Assert.Contains("UI_paySuccess_Panel(Clone)", seen);
        // VIP exp rises by the same 60.
        Assert.Contains("Exp/ExpLab \"60/100\"", seen);
        // The month card: its order, paid, adds 30 days of membership.
        Until(p, Diamond + "/CardInfo/Btn_Buy", "click " + Diamond + "/LeftUp", "wait 1");
        Order(p, "/CardInfo/Btn_Buy");
        Assert.True(p.Server.MarkPaid("shopo1"));
        // The card shows 30 days.
        Until(p, "VIPLab/Day \"30天\"", "wait 1");
    }

    [Fact]
    public void O4_VipBoxesAboveTheLevelAreRefused()
    {
        using var p = InCity("shopo4");
        Until(p, Diamond + "/Right/Content/30", "click " + Main + "/Data/Diamond/btn_Plus", "wait 2");
        // The VIP page shows level 0.
        Until(p, VipInfo + "/Up/CurVipLab \"VIP 0\"", "click " + Diamond + "/LeftDown/Btn_Vip", "wait 2");
        // Box 1 is above VIP 0.
        Until(p, "VIP等级不足", "click " + VipInfo + "/Down/1/Right/Btn_Buy", "wait 1");
        Order(p, "/Right/Content/30");
        Assert.True(p.Server.MarkPaid("shopo4"));            // 300 diamonds, VIP 2
        Until(p, "Data/Diamond/lb_Content \"300\"", "wait 1");
        // Closing the pay box and the VIP page, then opening the page again, shows VIP 2.
        Until(p, VipInfo + "/Up/CurVipLab \"VIP 2\"", "click UI_MsgBox(Clone)/ConfirmButton", "click " + VipInfo + "/Btn_Close",
            "wait 1", "click " + Diamond + "/LeftDown/Btn_Vip", "wait 2");
        // Box 1 is now bought.
        Until(p, VipInfo + "/Down/1/Right/Bought", "click " + VipInfo + "/Down/1/Right/Btn_Buy", "wait 1");
        // 300 diamonds less its price of 50 leave 250.
        Until(p, "Data/Diamond/lb_Content \"250\"", "wait 1");
        // Box 3 is above VIP 2.
        Until(p, "VIP等级不足", "click " + VipInfo + "/Down/3/Right/Btn_Buy", "wait 1");
    }

    [Fact]
    public void O2_TheFirstChargePanelOpensAndItsChargeButtonTakesNoOrder()
    {
        using var p = InCity("shopo2");
        const string F = "UI Root/UI_FirstCharge_Panel(Clone)";
        // The first charge button opens its panel.
        Until(p, F + "/btnCharge", "click " + Main + "/Right/btn_FirstCharge", "wait 1");
        Assert.Contains("PetInfo/Name \"啸天\"", Until(p, "UI_PetInfo_Panel(Clone)/PetInfo/Grop \"1.08\"", "click " + F + "/list/0/icon", "wait 2"));   // its pet reward's card
        Until(p, "UI_PopSkillInfo_Panel(Clone)/SkillNameLabel \"奥论·成仁\"", "click UI Root/UI_PetInfo_Panel(Clone)/SkillList/Grid/SkillItem(Clone)", "wait 1");   // its active skill's view
        // The charge button leaves the panel open.
        Until(p, F, "click " + F + "/btnCharge", "wait 1");
        Assert.False(p.Server.MarkPaid("shopo2"));           // its charge callback is empty: no order
        // Closing the panel leaves 0 diamonds.
        Assert.False(Shown(Until(p, "Data/Diamond/lb_Content \"0\"", "click " + F + "/btnClose", "wait 1"), F));
    }

    [Fact]
    public void O3_ThePaySuccessPanelClosesOnlyAfterItsAnimation()
    {
        using var p = InCity("shopo3");
        const string S = "UI Root/UI_paySuccess_Panel(Clone)";
        Until(p, Diamond + "/Right/Content/98", "click " + Main + "/Data/Diamond/btn_Plus", "wait 2");
        Order(p, "/Right/Content/98");
        Assert.True(p.Server.MarkPaid("shopo3"));
        // The success panel shows 1000 for item 98 shortly after paying.
        Until(p, "type/val \"1000\"", "wait 0.2");
        Assert.True(Shown(Until(p, Diamond, "click " + S), S));          // too early: the tap is not taken yet
        // After 2 more seconds, a click closes it.
        Assert.False(Shown(Until(p, Diamond, "wait 2", "click " + S, "wait 1"), S));
    }
}
