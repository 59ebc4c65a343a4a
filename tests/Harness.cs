using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way example/ does, in a fresh data folder, and plays typed lines with game time
/// that runs as fast as the frames go.
/// </summary>
public static class Game
{
    public static string Start(string dataPath = null, string deviceId = "device-1")
    {
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Billing.StoreBilling.AnswerPaid = false;
        EngineHost.DeviceId = deviceId;
        EngineHost.Reset(dataPath);
        Player.RealTime = false;
        SceneBuilder.Build();
        EngineHost.Frame(EngineHost.FrameTime);
        Play("wait 2");
        return dataPath;
    }

    public static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Player.Run(line);
    }

    /// <summary>
    /// What the lines write to the log.
    /// </summary>
    public static string Log(params string[] lines)
    {
        return Capture(() => Play(lines));
    }

    public static string Capture(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    public static string Screen()
    {
        return Player.Screen();
    }

    /// <summary>
    /// Runs frames in real time until the condition holds: server replies need the clock to run.
    /// </summary>
    public static void WaitFor(Func<bool> condition, int seconds = 10)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.Elapsed.TotalSeconds < seconds)
        {
            EngineHost.Frame(EngineHost.FrameTime);
            Thread.Sleep(10);
        }
        Assert.True(condition(), "timed out");
    }

    public static GameObject Find(string name)
    {
        return Player.Find(name);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Player.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Plays the letters of a word on the game screen, as a player drags over them.
    /// </summary>
    public static void Drag(string word)
    {
        Play("drag " + string.Join(" ", word.Select(x => x.ToString())));
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }
}

/// <summary>
/// The game-server stand-in on a free loopback port, with GAME_SERVER_URL pointing the game at it.
/// </summary>
public sealed class ServerFixture : IDisposable
{
    private readonly Process Server;
    public readonly string Url;

    public ServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        Server = Process.Start(new ProcessStartInfo("dotnet", "GameServer.dll " + port)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardOutput = true,
            UseShellExecute = false
        });
        Server.StandardOutput.ReadLine();
        Url = "http://localhost:" + port;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Server.Kill();
        Server.Dispose();
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}
