// Stand-in for the Unity player's start: starts the stand-in servers (unless UNITY_HTTP_SERVER
// names running ones), boots the game and reads the player's typed lines from standard input.
// A line starting with "server " is an operator's line for the stand-in server's console.
// `build-tables` as the argument runs the game's table builders instead (config.buildTables).
using System;
using GameServer;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "build-tables")
        {
            Common.Singleton<config>.Instance.buildTables();
            Console.WriteLine("tables written to " + Common.Singleton<resPathMgr>.Instance.GetPersistentFilePath("_LDB", false));
            return 0;
        }
        StandInServer server = null;
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_HTTP_SERVER")))
        {
            string apk = Environment.GetEnvironmentVariable("GAME_APK_VER");
            server = new StandInServer(Resources.Root, Environment.GetEnvironmentVariable("GAME_BUNDLES"), string.IsNullOrEmpty(apk) ? 1 : int.Parse(apk));
            server.Start();
            Environment.SetEnvironmentVariable("UNITY_HTTP_SERVER", "http://127.0.0.1:" + server.HttpPort);
        }
        Host.Boot();
        Host.Wait(1);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            string said = line.StartsWith("server ") ? (server == null ? "no stand-in server here" : server.Command(line.Substring(7)))
                : Host.Run(line);
            if (said.Length > 0) Console.WriteLine(said);
        }
        if (server != null) server.Dispose();
        return 0;
    }
}
