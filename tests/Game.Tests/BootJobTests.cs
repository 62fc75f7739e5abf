using System.Diagnostics;
using System.IO;
using GameServer;
using Xunit;

// Group A: the update check and download, a client too old, the table builders, options, notifications.
public class BootJobTests
{
    static string Resources => Path.Combine(Player.Repo, "Resources");
    /// <summary>
    /// A file as a player keeps it under its own data directory, the same place the restart checks
    /// read back from.
    /// </summary>
    static string Saved(Player p, string file) => Path.Combine(p.DataDir, "Assets/StreamingAssets", file);

    [Fact]
    public void A1_APublishedBundleIsDownloadedOnceAndAWrongSizeRefused()
    {
        // The bundle's relative path under the published folder is also the path the player saves
        // it under, as the checks on Saved show.
        string dir = Directory.CreateTempSubdirectory("bundles").FullName, bundle = Path.Combine(dir, "prefab/extra.assetbundle");
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        File.WriteAllBytes(bundle, new byte[3000]);
        using var server = new StandInServer(Resources, dir);
        server.Start();
        string data;
        using (var first = new Player(server))
        {
            first.Type("UI_Notice_Panel", "wait 3", "screen");
            Assert.Equal(3000, new FileInfo(Saved(first, "prefab/extra.assetbundle")).Length);
            Assert.Contains("\"bundleSize\":3000", File.ReadAllText(Saved(first, "MinorVer.json")));
            data = first.DataDir;
        }
        // Taken before the second start: had the second player downloaded the bundle again, this
        // write time would differ afterwards.
        var saved = File.GetLastWriteTimeUtc(Path.Combine(data, "Assets/StreamingAssets/prefab/extra.assetbundle"));
        using (var again = new Player(server, data)) again.Type("UI_Notice_Panel", "wait 3", "screen");
        Assert.Equal(saved, File.GetLastWriteTimeUtc(Path.Combine(data, "Assets/StreamingAssets/prefab/extra.assetbundle")));

        File.WriteAllBytes(bundle, new byte[10]);   // changed after it was published: its size no longer matches
        // A new Player with no data directory has to download again, now against the size
        // published earlier: 3000 expected, 10 bytes served.
        using var other = new Player(server);
        other.Type("下载资源文件失败:prefab/extra.assetbundlesize:3000!=10", "wait 3", "screen");
        // The refused download leaves no file behind.
        Assert.False(File.Exists(Saved(other, "prefab/extra.assetbundle")));
        Assert.DoesNotContain("OpenURL", other.Type("box", "click UI Root/box/btnConfirm", "wait 3", "screen"));   // the box's confirm retries
    }

    [Fact]
    public void A2_AClientTooOldOpensTheDownloadPage()
    {
        using var server = new StandInServer(Resources, null, apkVer: 2);
        server.Start();
        // A data directory prepared by hand stands for an installed client of apkVer 1, older than
        // the server's apkVer of 2.
        string data = Directory.CreateTempSubdirectory("player").FullName;
        Directory.CreateDirectory(Path.Combine(data, "Assets/StreamingAssets"));
        File.WriteAllText(Path.Combine(data, "Assets/StreamingAssets/MajorVer.json"), "{\"apkVer\":1,\"resVer\":1}");
        using var p = new Player(server, data);
        p.Type("box \"客户端版本太低,请下载最新版本!\"", "wait 2", "screen");
        // The OpenURL line is awaited on the click that confirms the box.
        p.Type("OpenURL http://www.game-portal.example", "click UI Root/box/btnConfirm");
    }

    [Fact]
    public void A4_TheTableBuildersWriteTheShippedTables()
    {
        string data = Directory.CreateTempSubdirectory("tables").FullName;
        // The build configuration comes from the test binaries' folder, so bin/Debug/net10.0 gives
        // Debug and the tool of the same configuration is run.
        string config = new DirectoryInfo(System.AppContext.BaseDirectory).Parent.Name;
        var psi = new ProcessStartInfo("dotnet", Path.Combine(Player.Repo, "stubs/UnityPlayer/bin", config, "net10.0/UnityPlayer.dll") + " build-tables")
        { UseShellExecute = false, RedirectStandardOutput = true };
        psi.Environment["UNITY_PERSISTENT_DATA"] = data;
        // Standard output is read to its end before waiting, so the tool cannot stall on a full
        // pipe; the wait allows 60 seconds.
        using (var tool = Process.Start(psi)) { tool.StandardOutput.ReadToEnd(); Assert.True(tool.WaitForExit(60000)); }
        // The builder writes into _LDB, and each of these tables must equal the shipped file byte
        // for byte.
        foreach (string t in new[] { "itemDes", "taskNpcSay", "chapterConfigInfo", "questionConfig" })
            Assert.Equal(File.ReadAllBytes(Path.Combine(Resources, "LDB", t + ".json")), File.ReadAllBytes(Path.Combine(data, "Assets/StreamingAssets/_LDB", t + ".json")));
    }

    [Fact]
    public void A5_TheMusicSwitchIsKeptForTheNextStart()
    {
        // Not a using variable, because the server has to outlive the players of all three starts;
        // it is disposed at the end.
        var server = Player.NewServer();
        string data, bgm = "click UI Root/UI_Main_Panel(Clone)/SetPanel/Set/BGM";
        using (var first = new Player(server))
        {
            first.RegisterAndSignIn("hero41");
            first.CreateAndEnter();
            // The first click turns the music off, as the assert on the history file below shows.
            first.Type("clicked", bgm, "wait 1");
            data = first.DataDir;
        }
        string history = Path.Combine(data, "Assets/StreamingAssets/historyAccount.json");
        Assert.Contains("\"music\":false", File.ReadAllText(history));
        using (var again = new Player(server, data))
        {
            // The remembered account lets this start go from the login straight to role selection
            // once the notice is closed.
            again.Type("SelectRole_Panel", "wait 3", "click " + Player.Notice + "/CloseButton", "wait 1",
                "click " + Player.Login + "/Login/StartGameButton", "wait 4", "screen");
            again.Type("UI_Main_Panel(Clone)", "click " + Player.Select + "/Right/EnterGame", "wait 8", "screen");
            again.Type("clicked", bgm, "wait 1");   // read back as off, so this turns it on again
        }
        Assert.Contains("\"music\":true", File.ReadAllText(history));
        // A guest, who has no account to remember, switches the music: the next start still shows the login.
        using (var guest = new Player(server))
        {
            guest.ToLoginPanel();
            guest.Type("游客登录", "click " + Player.Login + "/Login/StartGameButton", "wait 4", "screen");
            // The guest login asks for confirmation in a message box before role creation opens.
            guest.Type("CreateRole_Panel", "click UI_MsgBox(Clone)/ConfirmButton", "wait 4", "screen");
            guest.CreateAndEnter();
            guest.Type("clicked", bgm, "wait 1");
            data = guest.DataDir;
        }
        // Reaching the login panel again shows the guest's start left no remembered account that
        // would skip it.
        using (var again = new Player(server, data)) again.ToLoginPanel();
        server.Dispose();
    }

    [Fact]
    public void A6_LeavingTheGameSchedulesRemindersAndComingBackCancelsThem()
    {
        using var p = new Player();
        // The start clears earlier notifications.
        p.Type("LocalPush.ClearNotification()", "wait 1");
        p.RegisterAndSignIn("hero42");
        p.CreateAndEnter();
        // Going to the background prints the reminder call with exactly these arguments.
        p.Type("LocalPush.ShowNotification(1, ssgj, 体力满了, 你的体力满了快去玩去, 1800, False)", "pause");
        // Coming back prints the clearing call.
        p.Type("LocalPush.ClearNotification()", "resume");
    }
}
