using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GameServer;
using Xunit;

// A new player: the host program (stubs/UnityPlayer) run as its own process against a stand-in
// server started here on free loopback ports; lines typed on its input, its output read back.
public sealed class Player : IDisposable
{
    public static string Repo
    {
        get
        {
            var d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(d.FullName, "Game.sln"))) d = d.Parent;
            return d.FullName;
        }
    }

    readonly Process process;
    readonly StringBuilder output = new StringBuilder();
    public readonly StandInServer Server;
    public readonly string DataDir;
    string account;
    readonly bool ownServer;
    int read;

    public Player(StandInServer server = null, string dataDir = null)
    {
        ownServer = server == null;
        Server = server ?? NewServer();
        DataDir = dataDir ?? Directory.CreateTempSubdirectory("player").FullName;
        string config = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
        var psi = new ProcessStartInfo("dotnet", Path.Combine(Repo, "stubs/UnityPlayer/bin", config, "net10.0/UnityPlayer.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false, WorkingDirectory = Repo,
            StandardOutputEncoding = Encoding.UTF8,
        };
        psi.Environment["UNITY_HTTP_SERVER"] = "http://127.0.0.1:" + Server.HttpPort;
        psi.Environment["UNITY_PERSISTENT_DATA"] = DataDir;
        process = Process.Start(psi);
        process.StandardInput.AutoFlush = true;
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
    }

    public static StandInServer NewServer()
    {
        var s = new StandInServer(Path.Combine(Repo, "Resources"));
        s.Start();
        return s;
    }

    // A tap on the object at that path, at the point the last `screen` in seen gives for it ("path @x,y"),
    // kept on the screen for an object half off its edge; nth for the n-th such object.
    public static string Tap(string seen, string path, int nth = 0) =>
        Regex.Matches(seen.Substring(Math.Max(0, seen.LastIndexOf("> screen"))), Regex.Escape(path) + @" @(-?\d+),(-?\d+)").ElementAtOrDefault(nth) is Match m
            ? "tap " + Math.Clamp(int.Parse(m.Groups[1].Value), 20, 1260) + " " + m.Groups[2].Value
            : throw new Xunit.Sdk.XunitException("no " + path + " in:\n" + seen);

    // Types the lines, then waits until the output since the last call holds the expected text.
    public string Type(string expected, params string[] lines)
    {
        foreach (string l in lines) process.StandardInput.WriteLine(l);
        var sw = Stopwatch.StartNew();
        string seen;
        int looks = 0;
        do
        {
            Thread.Sleep(20);
            lock (output) seen = output.ToString(read, output.Length - read);
            // On a busy machine a reply may come after the screen was printed: look again a little later.
            if (lines.Length > 0 && lines[^1] == "screen" && !seen.Contains(expected) && sw.Elapsed.TotalSeconds > 3 * (looks + 1))
            {
                process.StandardInput.WriteLine("wait 0.5");
                process.StandardInput.WriteLine("screen");
                looks++;
            }
        } while (!seen.Contains(expected) && !process.HasExited && sw.Elapsed.TotalSeconds < 30);
        lock (output) read = output.Length;
        if (!seen.Contains(expected)) throw new Xunit.Sdk.XunitException("expected \"" + expected + "\" in:\n" + seen);
        return seen;
    }

    public const string Notice = "UI Root/UI_Notice_Panel(Clone)", Login = "UI Root/UI_Login_Panel(Clone)",
        RegLogin = "UI Root/UI_RegisterLogin_Panel(Clone)", Register = "UI Root/UI_Register_Panel(Clone)",
        Create = "UI Root/CreateRole_Panel(Clone)/Content", Select = "UI Root/SelectRole_Panel(Clone)";

    public void ToLoginPanel()
    {
        Type("Content \"", "wait 3", "screen");
        Type("StartGameButton", "click " + Notice + "/CloseButton", "wait 1", "screen");
    }

    // Registers and signs in (the register panel logs in after its box), ending on role creation.
    public string RegisterAndSignIn(string account, string password = "secret1")
    {
        this.account = account;
        ToLoginPanel();
        Type(RegLogin, "click " + Login + "/Login/AccountBtn", "wait 1", "screen");
        Type(Register, "click " + RegLogin + "/Form/RegisterButton", "wait 1", "screen");
        string seen = Type("帐号注册成功:" + account, "type " + Register + "/Form/AccountInput " + account,
            "type " + Register + "/Form/PasswordInput " + password, "type " + Register + "/Form/FirmPasswordInput " + password,
            "click " + Register + "/Form/RegisterButton", "wait 3", "screen");
        Type("CreateRole_Panel", "click UI_MsgBox(Clone)/ConfirmButton", "wait 3", "screen");
        return seen;
    }

    // Creates a role of the job and enters the game, skipping the prelude: ends in the main city, or where
    // the screen shows `expected` when setup has changed the new role on the server before it enters
    // (where it was last, its level, coins or tasks).
    internal string CreateAndEnter(string job = "FY/fy", Action<Role> setup = null, string expected = "UI_Main_Panel(Clone)")
    {
        Type("Lv.1", "click " + Create + "/Job/" + job, "click " + Create + "/Saizi/CreateBtn", "wait 5", "screen");
        setup?.Invoke(Server.World.Find(account).Roles.Values.Last());
        Type("是否跳过序章", "click " + Select + "/Right/EnterGame", "wait 5", "screen");
        return Type(expected, "click UI_MsgBox(Clone)/TwoButton/ConfirmButton", "wait 8", "screen");
    }

    public void Dispose()
    {
        if (!process.HasExited) { process.StandardInput.WriteLine("quit"); process.StandardInput.Close(); }
        if (!process.WaitForExit(5000)) process.Kill();
        if (ownServer) Server.Dispose();
    }
}
