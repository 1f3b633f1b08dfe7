using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// Each test starts the game anew, as the start does, on a save folder of its own.
public abstract class SceneTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        EngineHost.DataPath = dataPath;
        // The game's statics outlive a scene, as they outlive a scene load in Unity.
        typeof(Global).GetField("scoreChange", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Global.HasRemoveAd = false;
        Scene.Build();
        EngineHost.RunFrame(0.05f);
    }

    // A press and release anywhere, which StartGame waits for.
    protected static void Tap()
    {
        EngineHost.MouseDown();
        EngineHost.RunFrame(0.05f);
        EngineHost.MouseUp();
        EngineHost.RunFrame(0.05f);
    }

    // Started and past the 1 s fade-in that blocks input.
    protected static void StartPlaying()
    {
        Tap();
        EngineHost.Wait(1.2f);
    }

    protected static GameObject Find(string name)
    {
        return Scene.FindAny(name);
    }

    public void Dispose()
    {
        EngineHost.Clear();
        Directory.Delete(dataPath, true);
    }
}
