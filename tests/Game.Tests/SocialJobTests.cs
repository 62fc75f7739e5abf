/*
 * Drives two scripted clients against one shared server through chat, friends, mail, player cards,
 * broadcasts, red dots, rankings and fight chat, and checks what each screen shows. Each Type call
 * names first the text its step expects, then the commands, and later asserts read the screen dump
 * it returns. The second Player is built on the first one's Server, so what one does reaches the
 * other. Enter and Befriend set up the common start. The steps in a test must run in order,
 * because each step leaves open the panels that the next one clicks in.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Chat, mail, friends and rankings (jobs E, L, M): two players on one stand-in server, each from the
// program's start into the main city.
public class SocialJobTests
{
    /// <summary>
    /// UI node paths as they appear in screen dumps. Ask and Row are the request row and friend row
    /// inside the friend panel, so they show only while such a row exists.
    /// </summary>
    const string Main = "UI Root/UI_Main_Panel(Clone)", Big = "UI Root/UI_Chat_Big(Clone)",
        Friend = "UI Root/UI_Friend_Panel(Clone)", Info = "UI Root/UI_PlayerInfo_Panel(Clone)",
        Ask = Friend + "/applyFriendPanel/applyFriendItem(Clone)", Row = Friend + "/myFriendPanel/myFriendItem(Clone)",
        Send = "UI Root/UI_SendMail_Panel(Clone)", Mail = "UI Root/UI_Mail_Panel(Clone)";

    // Both players register and enter the city; returns b's role id as shown on its main screen.
    static string Enter(Player a, string accA, Player b, string accB)
    {
        // Only b enters with a job path; a takes the default. b must already be in the city before
        // its main screen can be read for its id.
        a.RegisterAndSignIn(accA); a.CreateAndEnter();
        b.RegisterAndSignIn(accB); b.CreateAndEnter("JJ/jj");
        // Takes only the digits from b's dump line, so Set/ID "10002" gives "10002". If no such
        // line shows, the failed Match yields an empty string and does not throw.
        return Regex.Match(b.Type("Set/ID", "screen"), "Set/ID \"(\\d+)\"").Groups[1].Value;
    }

    // a finds b by id and asks; b agrees. a is left on b's card, b on its friend list.
    static void Befriend(Player a, Player b, string idB)
    {
        // The search box lives in the friend panel, so that panel opens first.
        a.Type(Friend, "click " + Main + "/Down/btn_Friend", "wait 1", "screen");
        // Searching b's id opens b's card, Info, whose Btn_JHY sends the request.
        a.Type(Info, "type " + Friend + "/searchInput " + idB, "click " + Friend + "/searchBtn", "wait 2", "screen");
        a.Type("好友申请已发送", "click " + Info + "/Left/Btn_JHY", "wait 1", "screen");
        // b waits a second for the request to arrive, then opens its own friend panel, where the
        // request shows as an Ask row.
        b.Type(Ask + "/Name", "wait 1", "click " + Main + "/Down/btn_Friend", "wait 2", "screen");
        // Agreeing turns the request row into a friend row. a's friend panel stays open under b's
        // card, and later steps rely on that when they close the card and click Row.
        b.Type(Row + "/Name", "click " + Ask + "/Btn_Agree", "wait 2", "screen");
    }

    /// <summary>
    /// The caller must already have opened the large chat. The text is typed into ChatInput and
    /// sent in one Type call, with half a second allowed for the send.
    /// </summary>
    static void Say(Player p, string text) =>
        p.Type("typed", "type " + Big + "/ChatInput " + text, "click " + Big + "/Content/Bottom/Btn_Send", "wait 0.5");

    [Fact]
    public void E1_WorldAndPrivateLinesReachTheOtherPlayer()
    {
        using var a = new Player();
        // b shares a's server, so both see the same world channel.
        using var b = new Player(a.Server);
        Enter(a, "chat01", b, "chat02");
        // Clicking the small chat bar opens the large chat panel.
        a.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        Say(a, "大家好");
        // a draws its own line as MyChatItem, while b sees the same line in its small chat as
        // SmallChatItem.
        a.Type("MyChatItem(Clone)/ChatLabel \"大家好\"", "screen");
        b.Type("SmallChatItem(Clone)/ChatLabel \"大家好\"", "wait 1", "screen");
        // Too soon after the last line, an ignored word, the team channel without a team: refused.
        Say(a, "再说一遍");
        // This refusal comes because Say ran straight after the first line.
        a.Type("聊天频率频繁", "screen");
        // The one-second wait lets the rate limit pass first, so this refusal is for the word
        // alone.
        a.Type("敏感字不能使用", "wait 1", "type " + Big + "/ChatInput 我是GM", "click " + Big + "/Content/Bottom/Btn_Send", "wait 0.5", "screen");
        // Switching to the team channel and waiting three seconds before typing again keeps the
        // rate limit out of it. With no team, the line is refused.
        a.Type("你当前没有队伍", "click " + Big + "/Content/MsgTypes/Btn_Team", "wait 3", "type " + Big + "/ChatInput 集合", "click " + Big + "/Content/Bottom/Btn_Send", "wait 1", "screen");
        // b opens a's card from the world line and talks to a alone.
        b.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        // Clicking the head on a's world line opens a's card on b's screen.
        b.Type(Info, "click " + Big + "/WorldChatBrand/BigChatItem(Clone)/Head", "wait 2", "screen");
        // Btn_sl on the card switches b's chat to a private channel, and ChannelLabel marks the
        // switch.
        b.Type("ChannelLabel", "click " + Info + "/Right/Btn_sl", "wait 2", "screen");
        Say(b, "你好啊");
        // The private line lands in a's PrivateChatBrand list, not in the world list.
        a.Type("PrivateChatBrand/BigChatItem(Clone)/ChatLabel \"你好啊\"", "wait 1", "screen");
        // Two seconds pass before the send, so the rate limit does not refuse this line.
        b.Type("typed", "wait 2", "type " + Big + "/ChatInput 看这个#abc", "click " + Big + "/Content/Bottom/Btn_Send", "wait 0.5");
        a.Type("ChatLabel \"看这个#abc\"", "wait 1", "screen");   // a '#' without an icon number keeps the text before it
    }

    [Fact]
    public void M1_AFriendIsFoundAskedAcceptedAndDeleted()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        // idB is b's id, read from b's own screen, and is used below to search for b.
        string idB = Enter(a, "friend01", b, "friend02");
        a.Type(Friend, "click " + Main + "/Down/btn_Friend", "wait 1", "screen");
        // An id with no role behind it shows a not-found message and opens no card.
        a.Type("ID:99999不存在", "type " + Friend + "/searchInput 99999", "click " + Friend + "/searchBtn", "wait 1", "screen");
        a.Type(Info, "type " + Friend + "/searchInput " + idB, "click " + Friend + "/searchBtn", "wait 2", "screen");
        // With no friends yet, the list opens again on its add tab, which suggests the player just found.
        a.Type(Friend + "/addFriendPanel/addFriendItem(Clone)", "click " + Info + "/Btn_Close", "click " + Friend + "/closeBtn", "wait 0.5",
            "click " + Main + "/Down/btn_Friend", "wait 1", "screen");
        // a reopens b's card and sends the first request.
        a.Type(Info, "type " + Friend + "/searchInput " + idB, "click " + Friend + "/searchBtn", "wait 2", "screen");
        a.Type("好友申请已发送", "click " + Info + "/Left/Btn_JHY", "wait 1", "screen");
        b.Type(Ask + "/Name", "wait 1", "click " + Main + "/Down/btn_Friend", "wait 2", "screen");
        // Refusing removes the row, so the dump taken right after must list no request name.
        string seen = b.Type("applyFriendPanel", "click " + Ask + "/Btn_Refuse", "wait 0.5", "screen");
        Assert.DoesNotContain(Ask + "/Name", seen);
        // Asked again, b agrees: each finds the other in the friend list.
        a.Type("好友申请已发送", "wait 1", "click " + Info + "/Left/Btn_JHY", "wait 1", "screen");
        // Agreeing adds a as a friend row on b's list.
        b.Type("myFriendPanel/myFriendItem(Clone)/Name", "wait 1", "click " + Ask + "/Btn_Agree", "wait 2", "screen");
        // Closing the card uncovers a's friend panel, which now lists b.
        a.Type(Row + "/Name", "click " + Info + "/Btn_Close", "wait 1", "screen");
        // Clicking the friend row opens b's card again, this time with the delete button Btn_SHY.
        a.Type("Left/Btn_SHY", "click " + Row, "wait 2", "screen");
        // Delete first asks for confirmation in a message box.
        a.Type("确认删除好友吗", "click " + Info + "/Left/Btn_SHY", "wait 0.5", "screen");
        // After the confirmation, the refreshed friend panel has no friend row left.
        seen = a.Type(Friend, "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        Assert.DoesNotContain(Row + "/Name", seen);
    }

    [Fact]
    public void M2_AnotherPlayersCardShowsThemAndWhenTheyLeft()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        string idB = Enter(a, "card01", b, "card02");
        // Reads b's name from its head label. The lazy .+? stops at the first closing quote, so
        // the line Head/Name "Li" yields Li.
        string name = Regex.Match(b.Type("Head/Name", "screen"), "Head/Name \"(.+?)\"").Groups[1].Value;
        a.Type(Friend, "click " + Main + "/Down/btn_Friend", "wait 1", "screen");
        // a searches b's id, and the card that opens must show that same id.
        string seen = a.Type(Info + "/Right/ID/Lab \"" + idB + "\"", "type " + Friend + "/searchInput " + idB, "click " + Friend + "/searchBtn", "wait 2", "screen");
        // While b is online, the card shows b's name and no offline line.
        Assert.Contains("Left/Name \"" + name + "\"", seen);
        Assert.DoesNotContain("Left/OffLineDes", seen);
        // Disposing b takes it off the server before a looks at the card again.
        b.Dispose();
        // The viewer runs more than a minute of frames in a few seconds: its clock keeps with the server's.
        a.Type("Left/OffLineDes \"刚刚\"", "wait 65", "click " + Info + "/Btn_Close", "wait 0.5", "click " + Friend + "/searchBtn", "wait 2", "screen");
    }

    [Fact]
    public void L2_L1_LettersArriveAndAreReadTakenAndDeleted()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        string idB = Enter(a, "mail01", b, "mail02");
        Befriend(a, b, idB);
        // Without a carrier pigeon (sendMailItemNeedItem) the letter has no room for an item.
        a.Type("Right/Btn_yj", "click " + Info + "/Btn_Close", "wait 0.5", "click " + Row, "wait 2", "screen");
        // Opens the letter form from b's card.
        string seen = a.Type(Send, "click " + Info + "/Right/Btn_yj", "wait 2", "screen");
        // The \s after the escaped path lets the pattern match only a line for itemContent itself,
        // not a longer path that merely begins with it.
        Assert.DoesNotMatch(Regex.Escape(Send + "/itemContent") + "\\s", seen);
        // The first letter is sent with no item.
        a.Type("邮件发送成功", "type " + Send + "/contentInput 你好", "click " + Send + "/sendBtn", "wait 1", "screen");
        // The server command puts one of item 11095 into the bag of a's account, mail01. Only
        // after this does the letter form offer itemContent.
        a.Server.Command("give mail01 11095 1");
        // Clicking the friend row reopens b's card.
        a.Type("Right/Btn_yj", "click " + Row, "wait 2", "screen");
        a.Type(Send + "/itemContent", "click " + Info + "/Right/Btn_yj", "wait 2", "screen");
        // Clicking the bag entry attaches that item before the send, so b's second letter carries
        // it.
        a.Type("邮件发送成功", "type " + Send + "/contentInput 送你一件", "click " + Send + "/backbagPanel/scrollView/BackbagItem", "wait 0.5",
            "click " + Send + "/sendBtn", "wait 1", "screen");
        // b reads the newest letter, may not delete the one with an item, takes the item, deletes the other.
        const string List = Mail + "/Content/MailScrollView/MailItem(Clone)";
        // b closes the friend panel that Befriend left open and opens its mail. The letter shown
        // first is the newest one, the one with the item.
        seen = b.Type("LetterLabel \"[9B6051]送你一件[-]\"", "click " + Friend + "/closeBtn", "wait 0.5", "click " + Main + "/Down/btn_Email", "wait 2", "screen");
        // Both letters are listed, so there are exactly two nameLabel lines.
        Assert.Equal(2, Regex.Matches(seen, Regex.Escape(List) + "/nameLabel").Count);
        // Delete is refused while the shown letter still holds an item.
        b.Type("您有附件无法删除", "click " + Mail + "/Content/DeleteBtn", "wait 0.5", "screen");
        // After the message is dismissed, taking the item removes that letter, and the view moves
        // to the older plain letter.
        seen = b.Type("LetterLabel \"[9B6051]你好[-]\"", "click UI_MsgBox(Clone)/ConfirmButton", "click " + Mail + "/Content/FujianContent/GetBtn", "wait 1", "screen");
        // Exactly one list row remains.
        Assert.Single(Regex.Matches(seen, Regex.Escape(List) + "/nameLabel"));
        // The letter without an item can be deleted, which leaves no list rows at all.
        seen = b.Type(Mail, "click " + Mail + "/Content/DeleteBtn", "wait 1", "screen");
        Assert.DoesNotContain(List, seen);
    }

    [Fact]
    public void E3_SystemLinesCrossTheBroadcastBarOneAfterAnother()
    {
        using var p = new Player();
        p.RegisterAndSignIn("bar01");
        p.CreateAndEnter();
        // The server's notice command sends a system line, and the broadcast bar shows it first.
        p.Server.Command("notice 今晚八点双倍经验");
        p.Type("UI_Broadcast(Clone)/TextContent/Label \"[d9c297]今晚八点双倍经验[-]\"", "wait 1", "screen");
        // A second line waits in the queue while the first crosses the bar; chat shows both at once.
        p.Server.Command("notice 明早维护");
        // The second line shows in chat at once, with a different markup prefix from the one the
        // bar uses.
        string seen = p.Type("SmallChatItem(Clone)/ChatLabel \"[fffc00]明早维护[-]\"", "wait 1", "screen");
        // At this moment the bar still carries the first line and not the second.
        Assert.DoesNotContain("Label \"[d9c297]明早维护[-]\"", seen);
        Assert.Contains("Label \"[d9c297]今晚八点双倍经验[-]\"", seen);
        // Eight seconds later the first line has crossed, and the bar shows the queued second
        // line.
        p.Type("UI_Broadcast(Clone)/TextContent/Label \"[d9c297]明早维护[-]\"", "wait 8", "screen");
    }

    [Fact]
    public void M3_RankingsListThePlayersBestFirst()
    {
        // The rankings hall opens at level 10 (configInfo dOpenLv 20602): this role is already 12, another 15.
        using var a = new Player();
        a.RegisterAndSignIn("rank01");
        // setup sets the role's level to 12 before it enters.
        a.CreateAndEnter(setup: r => r.Lv = 12);
        var w = a.Server.World;
        // This role is made directly in the server's world and never signs in, so it appears only
        // through the rankings.
        var other = w.NewRole(w.Create("rank02", "secret1"), 1, 2, 1, "排行老二");
        // A level of 15 against 12 and an arena score of 6 fix the expected order in each tab.
        other.Lv = 15; other.ArenaScore = 6;
        // By the end of the two taps and waits, the dump must show 20602 with its screen position
        // after @.
        string seen = a.Type("20602(Clone) @", "tap 40 200", "wait 3", "tap 40 200", "wait 3", "screen");
        // Either coordinate may be negative, hence the -? in both groups. For example,
        // "20602(Clone) @-15,300" gives -15 and 300.
        var m = Regex.Match(seen, "20602\\(Clone\\) @(-?\\d+),(-?\\d+)");
        const string List = "UI Root/UI_Rank_Panel(Clone)/Right/Content/List/Item";
        // Tapping at the parsed position opens the rankings on their first tab, which must show at
        // least two rows.
        seen = a.Type(List + "1/Name", "tap " + m.Groups[1].Value + " " + m.Groups[2].Value, "wait 4", "screen");
        // The other role leads the first tab.
        Assert.Contains(List + "0/Name \"排行老二\"", seen);
        // Row 1's value is compared with whatever the SelfVal label shows, so the test fixes no
        // number for it.
        Assert.Contains(List + "1/Val \"" + Regex.Match(seen, "SelfVal/Lab \"(\\d+)\"").Groups[1].Value + "\"", seen);   // the role's own 战力
        // On the level tab the rows read 15 and then 12.
        seen = a.Type(List + "0/Val \"15\"", "click UI Root/UI_Rank_Panel(Clone)/Left/Btn_Level", "wait 1", "screen");
        Assert.Contains(List + "1/Val \"12\"", seen);
        // The role's own rank on that tab is 2.
        Assert.Contains("SelfRank/Lab \"2\"", seen);
        a.Type(List + "0/Val \"6\"", "click UI Root/UI_Rank_Panel(Clone)/Left/Btn_Sports", "wait 1", "screen");     // arena scores
    }

    [Fact]
    public void M4_RedDotsShowAFriendRequestAndNewMailUntilSeen()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        string idB = Enter(a, "dot01", b, "dot02");
        // Each red dot is a child named 0 under its button, so a dot is checked by whether its
        // path is in the dump.
        string FriendDot = Main + "/Down/btn_Friend/0", MailDot = Main + "/Down/btn_Email/0";
        // Before any request, b's friend button has no dot.
        Assert.DoesNotContain(FriendDot, b.Type(Main, "screen"));
        a.Type(Friend, "click " + Main + "/Down/btn_Friend", "wait 1", "screen");
        a.Type(Info, "type " + Friend + "/searchInput " + idB, "click " + Friend + "/searchBtn", "wait 2", "screen");
        a.Type("好友申请已发送", "click " + Info + "/Left/Btn_JHY", "wait 1", "screen");
        // The request lights b's friend dot but not its mail dot.
        string seen = b.Type(FriendDot, "wait 1", "screen");
        Assert.DoesNotContain(MailDot, seen);
        b.Type(Ask + "/Name", "click " + Main + "/Down/btn_Friend", "wait 2", "screen");
        b.Type(Row + "/Name", "click " + Ask + "/Btn_Agree", "wait 2", "screen");
        // Opening the friend list tab and then closing the panel clears the friend dot.
        seen = b.Type(Friend, "click " + Friend + "/myFriendMenu", "wait 0.5", "click " + Friend + "/closeBtn", "wait 0.5", "screen");
        Assert.DoesNotContain(FriendDot, seen);
        // A letter lights the mail button until it is read.
        a.Type("Right/Btn_yj", "click " + Info + "/Btn_Close", "wait 0.5", "click " + Row, "wait 2", "screen");
        // a sends a plain letter from b's card.
        a.Type("邮件发送成功", "click " + Info + "/Right/Btn_yj", "wait 2", "type " + Send + "/contentInput 在吗", "click " + Send + "/sendBtn", "wait 1", "screen");
        // The letter lights b's mail dot.
        b.Type(MailDot, "wait 1", "screen");
        // Opening mail shows the letter, and the dot is gone in that same dump.
        seen = b.Type("LetterLabel", "click " + Main + "/Down/btn_Email", "wait 2", "screen");
        Assert.DoesNotContain(MailDot, seen);
    }

    [Fact]
    public void E2_AVoiceLineReachesTheOtherPlayerWhoPlaysIt()
    {
        using var a = new Player();
        using var b = new Player(a.Server);
        Enter(a, "voice01", b, "voice02");
        b.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        // Both players have their large chat open before a records.
        a.Type(Big, "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        // A press and release of the microphone records (the stand-in device hands over silence) and sends it.
        a.Type("SoundChatItem(Clone)/Name \"[我]\"", "click " + Big + "/microPhone", "wait 2", "screen");
        // b receives the voice line in its world list.
        b.Type("WorldChatBrand/SoundChatItem(Clone)/Name", "wait 1", "screen");
        // Clicking the line's Sound part plays it, and what the step returns must not contain
        // Error.
        Assert.DoesNotContain("Error", b.Type("> wait 1", "click " + Big + "/WorldChatBrand/SoundChatItem(Clone)/Sound", "wait 1"));
        // The small chat, shown again on leaving the large one and in the next town, passes the voice line over.
        string map = b.Type("WorldMap/gate0 @", "click " + Big + "/Btn_Back", "wait 1", "click " + Main + "/Head/btn_map", "wait 3", "screen");
        // Player.Tap aims at gate0 from the position in the map dump. The next town must show its
        // door, and neither dump may contain Exception.
        string seen = b.Type("MainScene/door(Clone)", Player.Tap(map, "WorldMap/gate0"), "wait 5", "screen");
        Assert.DoesNotContain("Exception", map + seen);
    }

    [Fact]
    public void E1_ATeamLineReachesTheTeam()
    {
        // a leads a team at NPC 20516 in the practice hall and takes b in, as TeamJobTests do.
        const string Team = "UI Root/UI_CreateTeam_Panel(Clone)";
        using var a = new Player();
        using var b = new Player(a.Server);
        // Both players take the same path to the team panel, and only a goes on to create a team.
        foreach (var (p, acct) in new[] { (a, "tchat01"), (b, "tchat02") })
        {
            p.RegisterAndSignIn(acct);
            // setup places the role on map 102, 6 before it enters, and entering must show NPC
            // 20516 with its position.
            string seen = p.CreateAndEnter(setup: r => r.MapId = GameServer.MapId.Make(102, 6), expected: "CityScene/20516(Clone) @");
            // Tapping the NPC must bring up its talk panel.
            p.Type("押镖路险", Player.Tap(seen, "CityScene/20516(Clone)"), "wait 3", "screen");
            p.Type(Team, "click UI Root/UI_NPCTalk_Panel(Clone)/btn2", "wait 2", "screen");
            // b stops at the team panel, and only a creates the team.
            if (p != a) continue;
            a.Type("clicked", "click " + Team + "/TeamListPanel/CreateLeaveBtn", "wait 1");
            a.Type("的队伍", "type " + Team + "/CreateTeamPanel/desc 一起打怪", "click " + Team + "/CreateTeamPanel/createBtn", "wait 2", "screen");
        }
        // b waits for a's team to show in its list, then applies.
        b.Type("teamItem(Clone)/desLabel", "wait 1", "screen");
        b.Type("clicked", "click " + Team + "/TeamListPanel/leaderOnLineContent/teamItem(Clone)/jionBtn", "wait 1");
        // a sees b's request and agrees, which makes b a member.
        a.Type("applyItem(Clone)/nameLabel", "wait 2", "screen");
        a.Type("clicked", "click " + Team + "/TeamListPanel/applyItemParent/applyItem(Clone)/agreeBtn", "wait 2");
        b.Type(Big, "wait 1", "click UI Root/UI_Chat_Small(Clone)/Content/Bg", "wait 2", "screen");
        // b picks the team channel and sends, and its own line appears under TeamChatBrand.
        b.Type("TeamChatBrand/MyChatItem(Clone)/ChatLabel \"跟我来\"", "click " + Big + "/Content/MsgTypes/Btn_Team", "wait 0.5",
            "type " + Big + "/ChatInput 跟我来", "click " + Big + "/Content/Bottom/Btn_Send", "wait 1", "screen");
        // a receives the team line in its small chat.
        a.Type("SmallChatItem(Clone)/ChatLabel \"跟我来\"", "wait 1", "screen");
    }

    [Fact]
    public void E4_ALineTypedInATeamGateFightReachesTheMate()
    {
        // a team as H1 makes one; a, on chapter 1 in team mode, opens a team gate room, b joins, a starts (as H3).
        const string Menu = "UI_ChapterScene/mask/Gate_menu(Clone)/SkeletonUtility-SkeletonRoot/root", Fc = "UI Root/UI_FightChat_Panel(Clone)";
        using var a = new Player();
        using var b = new Player(a.Server);
        var w = a.Server.World;
        // Both roles are only created here, not entered, so the team can be put into the server's
        // world before either player enters.
        foreach (var (p, acct, job) in new[] { (a, "fchat01", "FY/fy"), (b, "fchat02", "JJ/jj") })
        {
            p.RegisterAndSignIn(acct);
            p.Type("Lv.1", "click " + Player.Create + "/Job/" + job, "click " + Player.Create + "/Saizi/CreateBtn", "wait 5", "screen");
        }
        // Roles are taken in creation order: a's role is first and b's is last.
        GameServer.Role leader = w.AllRoles().First(), member = w.AllRoles().Last();
        // The team is keyed by the leader's id, with a in slot 0 and b in slot 1.
        var t = new GameServer.Team { Id = leader.Id, Des = "" };
        t.Slots[0] = leader.Id; t.Slots[1] = member.Id;
        w.Teams[t.Id] = t;
        // a's map is set before it enters, so it enters onto the chapter map.
        leader.MapId = GameServer.MapId.Make(1, 0, 2);
        // b enters first and confirms the message box shown on entry, so it is already in the game
        // when a opens the room.
        b.Type("UI_Main_Panel(Clone)", "click " + Player.Select + "/Right/EnterGame", "wait 5", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
        // On entry, a is asked whether to skip the prologue.
        a.Type("是否跳过序章", "click " + Player.Select + "/Right/EnterGame", "wait 5", "screen");
        // Confirming lands a on the chapter scene, with gate1 showing.
        a.Type("UI_ChapterScene/gate1", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 6", "screen");
        // Touching gate1 opens its menu, and that menu's fight entry opens the team wait room.
        a.Type("menu_fight(Clone)", "touch UI_ChapterScene/gate1", "wait 3", "screen");
        a.Type("UI_TeamWait_Panel(Clone)", "touch " + Menu + "/1/menu_fight(Clone)", "wait 3", "screen");
        // b is asked whether to join the room, and confirming puts b in it too.
        b.Type("是否加入房间?", "wait 1", "screen");
        b.Type("UI_TeamWait_Panel(Clone)", "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 2", "screen");
        a.Type("clicked", "click UI Root/UI_TeamWait_Panel(Clone)/Btn_Start", "wait 1");
        // Both players reach the fight, where the fight chat input shows.
        a.Type(Fc + "/Content/Input", "wait 6", "screen");
        b.Type(Fc + "/Content/Input", "wait 6", "screen");
        a.Type("clicked", "type " + Fc + "/Content/Input 左边先打", "click " + Fc + "/Content/Btn_Send", "wait 1");
        // b's last-line label shows the leader's name, a colon and the text.
        b.Type(Fc + "/Content/Last \"" + leader.Name + ": 左边先打\"", "wait 1", "screen");
        b.Type("left_Objs/obj_20002/chatBubble(Clone)/label \"左边先打\"", "screen");     // a bubble on a's fighter
    }
}
