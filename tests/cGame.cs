using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using RankingServer;
using Program = UnityPlayer.Program;
using UnityEngine;
using UnityPlayer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as the player starts it (its scene class, its commands), with the server
/// stand-in on a free loopback port and PlayerPrefs in a temporary file.
/// </summary>
public sealed class cGame : IDisposable
{
    public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "ColorSoccer.Tests." + Guid.NewGuid().ToString("N") + ".json");
    public readonly string ShareDirectory = Path.Combine(Path.GetTempPath(), "ColorSoccer.Tests.Share." + Guid.NewGuid().ToString("N"));
    public readonly cRankingServer Server = new cRankingServer();
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _console = Console.Out;

    public cGame(bool inServerRunning = true)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        Environment.SetEnvironmentVariable("COLORSOCCER_PLAYERPREFS", PrefsPath);
        Environment.SetEnvironmentVariable("COLORSOCCER_SERVER", address);
        Environment.SetEnvironmentVariable("COLORSOCCER_SHARE_DIR", ShareDirectory);
        if (inServerRunning)
            Server.Start(address);
        Console.SetOut(_output);
        Restart();
    }

    /// <summary> What the game and the stand-ins printed so far. </summary>
    public string Output => _output.ToString();

    /// <summary> Quits (saving PlayerPrefs) and starts the game again in the same install. </summary>
    public void Restart()
    {
        Application.Quit();
        EngineLoop.Reset();
        Program.Start();
    }

    /// <summary> Runs the player's commands, one a line. </summary>
    public cGame Run(params string[] inCommands)
    {
        foreach (string command in inCommands)
            Program.Run(command);
        return this;
    }

    public string Show() => Program.Show();

    public void Dispose()
    {
        EngineLoop.Reset();
        Console.SetOut(_console);
        Server.Dispose();
        File.Delete(PrefsPath);
        if (Directory.Exists(ShareDirectory))
            Directory.Delete(ShareDirectory, true);
    }
}
