using System;
using System.IO;
using System.Linq;
using Xunit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start for one test: its own data folder (GAME_DATA), the example's host,
/// and the server stand-in once signed in.</summary>
public sealed class World : Host, IDisposable
{
    public Server.GameServer Server;

    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public World()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
        Engine.Reset();
        Debug.Verbose = false;
    }

    /// <summary>Starts the server stand-in and the app, and signs in through the Login scene.</summary>
    public void SignIn(string user = "alumno", string password = "alumno1")
    {
        Server ??= global::Server.GameServer.Start();
        SceneTable.ServerUrl = Server.Url;
        Start();
        Type("usuario", user);
        Type("password", password);
        Tk("Login", "upEntrar");
        Frames(3);
    }

    /// <summary>Taps the station of this package in Home's list: its download, then its scene.</summary>
    public void OpenStation(string package)
    {
        string title = Server.Stations.First(s => s.paquete == package).titulo;
        filaEstacion row = UnityEngine.Object.FindObjectsOfType<filaEstacion>().First(r => r.title.text == title);
        Engine.CallByName(row, "click", row.GetComponent<tk2dUIItem>());
        Frames(3);
    }

    /// <summary>Restarts the app, signs out and in again, and opens the attempts of the station with
    /// this title in Home's list.</summary>
    public filaReto[] AttemptsAtHome(string title)
    {
        Start();
        Tk("Main Camera", "upCerrarSesion");
        Frames(2);
        SignIn();
        filaEstacion row = UnityEngine.Object.FindObjectsOfType<filaEstacion>().First(r => r.title.text == title);
        Engine.CallByName(row, "clickDetalle", null);
        Frames(1);
        return UnityEngine.Object.FindObjectsOfType<filaReto>();
    }

    /// <summary>The open scene's root, which Tap, Talk, Shown and Text put before a path.</summary>
    public string Root = "";

    /// <summary>Presses a Button, which must take the tap, then waits.</summary>
    public void Tap(string path, float seconds = 0)
    {
        Assert.True(Press(Root + path), path);
        if (seconds > 0) Wait(seconds);
    }

    /// <summary>Taps a speech bubble twice (types, then shows the whole text) and waits for what follows.</summary>
    public void Talk(string bubble, float seconds = 2f)
    {
        Tap(bubble, 0.5f);
        Tap(bubble, seconds);
    }

    public bool Shown(string path) { return Find(Root + path).activeInHierarchy; }

    public string Text(string path) { return Find(Root + path).GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>Runs frames until the condition holds (sounds and uploads load for real), for
    /// ten seconds at most.</summary>
    public void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 10000) { Frames(1); System.Threading.Thread.Sleep(2); }
        Assert.True(done());
    }

    /// <summary>Waits until the object's AudioSource (0 music, 1 effects) has played the clip,
    /// which loads from disk on another thread.</summary>
    public void Hears(string path, int source, string clip)
    {
        Until(() => Find(path).GetComponents<AudioSource>()[source].played.Contains(clip));
    }

    public void Dispose()
    {
        Server?.Dispose();
        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
