using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh data folder a test, the game played from Main.scene (or an empty scene) in stepped time, the
/// server stand-in in process when a test starts it, and what the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected GameServer server;
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", null);
    }

    protected const string Nav = "Canvas/Navigation(Clone)";
    protected const string StartButton = Nav + "/Navigation_StartGameBG/StartGameButton";
    protected const string Award = "Canvas/GetAwardPage_verify(Clone)";
    protected const string Tray = "Canvas/GameBG/SelectWordBG";

    protected GameDataManager Data => SingletonMonoManager<GameDataManager>.Instance;

    protected static WordGameManager Game => Engine.Find("Canvas/GameBG").GetComponent<WordGameManager>();

    protected static string Message => TextOf("Canvas/GlobalMessage(Clone)/messageText");

    /// <summary>Taps the tray character that the selected blank wants, or one it does not.</summary>
    protected void Answer(bool right = true)
    {
        Transform tray = Engine.Find(Tray).transform;
        string wanted = Game.selectedWord.resultWord;
        for (int i = 0; i < tray.childCount; i++)
            if ((tray.GetChild(i).GetComponent<WrodPrefabs>().currentWord == wanted) == right)
            {
                Click($"{Tray}/Word(Clone)[{i}]");
                return;
            }
    }

    protected void StartServer(ServerSettings settings = null)
    {
        server = new GameServer(settings ?? new ServerSettings());
        server.Settings.Port = 0;
        int port = server.Start();
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", $"https://gameapi.example/=http://127.0.0.1:{port}/");
    }

    /// <summary>The game from Main.scene, or with no scene objects at all.</summary>
    protected void Play(bool scene = true)
    {
        string path = Path.Combine(dataPath, "empty.scene");
        if (!scene) File.WriteAllText(path, "");
        Engine.Play(scene ? Path.Combine(AppContext.BaseDirectory, "Main.scene") : path);
    }

    /// <summary>Frames of 1/8 s of game time (exact in floats), giving the server a moment between them.</summary>
    protected void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.125f) Frame();
    }

    protected void Frame()
    {
        Thread.Sleep(2);
        Engine.Step(0.125f);
    }

    /// <summary>Runs frames until the condition holds; the server's answers take real time, up to 10 s.</summary>
    protected void RunUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
            Frame();
        }
    }

    protected void Click(string path)
    {
        Assert.True(Engine.Click(path), "no active object at " + path);
        Run(0.3f);
    }

    protected static string TextOf(string path) => Engine.Find(path)?.GetComponent<Text>().text;

    protected static bool Shown(string path) => Engine.Find(path) != null;

    protected bool Logged(string text) => log.ToString().Contains(text);

    public void Dispose()
    {
        Console.SetOut(stdout);
        server?.Dispose();
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", null);
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
