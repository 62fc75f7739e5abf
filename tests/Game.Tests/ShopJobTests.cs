using System.Linq;
using Xunit;

// Shops, exchange, coin market, stamina, payment and VIP (jobs K1-K5, O1-O4), from the program's start.
// Payments: the recharge page and the pay SDK never pay; only the test's own MarkPaid call does.
public class ShopJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)", Vit = "UI Root/UI_BuyVit_Panel(Clone)",
        Diamond = "UI Root/UI_BuyDiamond_Panel(Clone)";

    // Types the lines, then looks at the screen each game second until it shows the text.
    static string Until(Player p, string expected, params string[] lines)
    {
        for (int i = 0; ; i++)
        {
            string seen = p.Type("> wait 0", lines.Concat(new[] { "screen", "wait 0" }).ToArray());
            if (seen.Contains(expected) || i >= 8) { Assert.Contains(expected, seen); return seen; }
            lines = new[] { "wait 1" };
        }
    }

    static Player InCity(string account)
    {
        var p = new Player();
        p.RegisterAndSignIn(account);
        p.CreateAndEnter();
        return p;
    }

    // Picks an amount on the diamond page: the page takes the order, the pay SDK is called, no diamonds.
    static void OrderSixYuan(Player p)
    {
        Until(p, "开始调用", "click " + Diamond + "/Right/Content/6", "wait 1");
        string seen = Until(p, Diamond, "wait 1");
        Assert.DoesNotContain("ui_waiting(Clone)", seen);
        Assert.Contains("Data/Diamond/lb_Content \"0\"", seen);
    }

    [Fact]
    public void K4_BuyStaminaWithDiamondsOnceADay()
    {
        using var p = InCity("shopk4");
        Until(p, Vit + "/CanBuyValue \"1\"", "click " + Main + "/Data/Strength/btn_Plus", "wait 1");
        Until(p, "元宝不足，是否前往充值", "click " + Vit + "/Btn_QR", "wait 1");
        Until(p, Diamond + "/Right/Content/6", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2");
        OrderSixYuan(p);
        Assert.True(p.Server.MarkPaid("shopk4"));
        Until(p, "Data/Diamond/lb_Content \"60\"", "wait 1");
        Until(p, "购买体力成功", "click " + Diamond + "/Top/back", "click " + Vit + "/Btn_QR", "wait 1");
        Until(p, "Data/Strength/lb_Content \"151/101\"", "click UI_MsgBox(Clone)/ConfirmButton", "wait 1");
        Until(p, "兑换次数已达上限", "click " + Vit + "/Btn_QR", "wait 1");
    }
}
