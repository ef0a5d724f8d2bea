using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test runs alone, in a folder of its own, on a new scene
// with its randomness pinned, and unloads everything at the end.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString());
        // Routes console output into log so tests can assert on engine messages.
        Console.SetOut(log);
        UnityEngine.Random.InitState(1);
        Host.Build();
    }

    public void Dispose()
    {
        Engine.Unload();
        // Deletes the saves written during the test.
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static PlayerData Data { get { return PlayerData.instance; } }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Do(command);
        }
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static void Restart()
    {
        // Quit runs first so the game's quit handling can save before the scene is dropped; Build
        // then resumes from that save.
        Engine.Quit();
        Engine.Unload();
        Host.Build();
    }
}
