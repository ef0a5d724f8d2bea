using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test runs alone, in a folder of its own, and unloads all at the end.
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ProgramTests", Guid.NewGuid().ToString());
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Engine.Unload();
        Directory.Delete(Application.persistentDataPath, true);
    }
}

public class SaveTests : GameTest
{
    static PlayerData StartPlayerData()
    {
        return new GameObject("PlayerData").AddComponent<PlayerData>();
    }

    [Fact]
    public void FirstStartWritesTheDefaultSaveAndARestartReadsItBack()
    {
        PlayerData data = StartPlayerData();
        Assert.Equal(500, data.gold);
        data.gold = 123;
        data.houseSet[0].own = true;
        data.SaveData();
        Engine.Unload();

        data = StartPlayerData();
        Assert.Equal(123, data.gold);
        Assert.True(data.houseSet[0].own);
        Assert.Equal(27, data.houseSet.Length);
        Assert.Equal(20, data.managersData.Length);
    }

    [Fact]
    public void SaveFileHoldingAnotherTypeIsRefused()
    {
        StartPlayerData();
        Engine.Unload();
        using (FileStream fs = File.Create(Application.persistentDataPath + "/playerDatav0_2.dat"))
        {
            new BinaryFormatter().Serialize(fs, new Version(1, 2));
        }

        PlayerData data = StartPlayerData();
        Assert.Contains("Unexpected type in save file: System.Version", log.ToString());
        Assert.Equal(0, data.gold);
    }
}
