using System;
using System.IO;
using Xunit;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start for one test: its own data folder (GAME_DATA), the example's host.</summary>
public sealed class World : Host, IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public World()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
        Engine.Reset();
        Debug.Verbose = false;
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
