using System.Text.RegularExpressions;
using Xunit;

// Chat, mail, friends and rankings (jobs E, L, M): two players on one stand-in server, each from the
// program's start into the main city.
public class SocialJobTests
{
    const string Main = "UI Root/UI_Main_Panel(Clone)", Big = "UI Root/UI_Chat_Big(Clone)",
        Friend = "UI Root/UI_Friend_Panel(Clone)", Info = "UI Root/UI_PlayerInfo_Panel(Clone)";

    // Both players register and enter the city; returns b's role id as shown on its main screen.
    static string Enter(Player a, string accA, Player b, string accB)
    {
        a.RegisterAndSignIn(accA); a.CreateAndEnter();
        b.RegisterAndSignIn(accB); b.CreateAndEnter("JJ/jj");
        return Regex.Match(b.Type("Set/ID", "screen"), "Set/ID \"(\\d+)\"").Groups[1].Value;
    }

    static void Say(Player p, string text) =>
        p.Type("typed", "type " + Big + "/ChatInput " + text, "click " + Big + "/Content/Bottom/Btn_Send", "wait 0.5");

    [Fact]
    public void E1_WorldAndPrivateLinesReachTheOtherPlayer()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        string idB = Enter(a, "chat01", b, "chat02");
        a.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        Say(a, "大家好");
        a.Type("MyChatItem(Clone)/ChatLabel \"大家好\"", "screen");
        b.Type("SmallChatItem(Clone)/ChatLabel \"大家好\"", "wait 1", "screen");
        // Too soon after the last line, an ignored word, the team channel without a team: refused.
        Say(a, "再说一遍");
        a.Type("聊天频率频繁", "screen");
        a.Type("敏感字不能使用", "wait 1", "type " + Big + "/ChatInput 我是GM", "click " + Big + "/Content/Bottom/Btn_Send", "wait 0.5", "screen");
        a.Type("你当前没有队伍", "click " + Big + "/Content/MsgTypes/Btn_Team", "wait 3", "type " + Big + "/ChatInput 集合", "click " + Big + "/Content/Bottom/Btn_Send", "wait 1", "screen");
        // b opens a's card from the world line and talks to a alone.
        b.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        b.Type(Info, "click " + Big + "/WorldChatBrand/BigChatItem(Clone)/Head", "wait 2", "screen");
        b.Type("ChannelLabel", "click " + Info + "/Right/Btn_sl", "wait 2", "screen");
        Say(b, "你好啊");
        a.Type("PrivateChatBrand/BigChatItem(Clone)/ChatLabel \"你好啊\"", "wait 1", "screen");
    }
}
