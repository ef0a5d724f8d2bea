/*
 * Plays the side features through the test host: the reward wheel and its odds, the rating window,
 * cars driving off, free and paid objects, and saving, clearing and refusing save files. Each test
 * starts from the fresh scene and pinned seed that GameTest builds, so outcomes such as the
 * first-start gold of 500 repeat exactly.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using VALRABEX.Plugins.RewardSpin;
using VALRABEX.Utils;
using Xunit;

public class ExtrasTests : GameTest
{
    /// <summary>
    /// Spin turns its own button off while the wheel turns. After eleven seconds the pinned seed
    /// has landed on a 100 coin prize, so gold goes from the starting 500 to 600.
    /// </summary>
    [Fact]
    public void TheWheelSpinsAfterAnAdAndPaysItsPrize()
    {
        Do("click OpenWheel");
        Assert.True(Shown("WheelPanel"));
        Do("click Spin");
        Assert.False(GameObject.Find("Spin").GetComponent<UnityEngine.UI.Button>().interactable);

        Do("wait 11");
        Assert.True(Shown("WinPopup"));
        Assert.Equal("You won 100 coins!", Text("WinTitle"));
        Assert.Equal("100", Text("Money"));
        Assert.Equal(600, Data.gold);

        Do("click CloseWheel", "click CloseWheel");
        Assert.False(Shown("WheelPanel"));
    }

    [Fact]
    public void TheWheelPicksByChanceOnlyWhenChancesAreOn()
    {
        SpinWheelSetup setup = ScriptableObject.CreateInstance<SpinWheelSetup>();
        setup.rewardsList = new[] { new RewardItem { count = 10, chance = 0 }, new RewardItem { count = 20, chance = 3 }, new RewardItem { count = 0, chance = 1 } };

        // With chances on, the item of chance 0 never comes up in 200 draws, while both others do.
        // With chances off, picks ignore the weights, so index 0 appears.
        int[] picks = Enumerable.Range(0, 200).Select(i => setup.GetRandItem()).ToArray();
        Assert.DoesNotContain(0, picks);
        Assert.Contains(1, picks);
        Assert.Contains(2, picks);

        setup.useChances = false;
        Assert.Contains(0, Enumerable.Range(0, 200).Select(i => setup.GetRandItem()));
    }

    [Fact]
    public void AnEmptyPrizeShowsTheLosePopup()
    {
        Do("click OpenWheel");
        // SetReward is called directly, without a spin. With a zero second argument, the lose
        // popup must show and the win popup must not.
        RewardSpinUIHandler.instance.SetReward(1, 0);
        Assert.True(Shown("LosePopup"));
        Assert.False(Shown("WinPopup"));
    }

    [Fact]
    public void RateUsOpensTheStoreAndTheMailThenCloses()
    {
        Do("click RateUs");
        Assert.True(Shown("RateWindow"));
        Assert.Equal("Hide Rating Windows", Text("ShowRating"));

        Do("click RateNow", "click SendEmail");
        // Opened addresses are read from the console output that GameTest gathers in log.
        Assert.Contains("OpenURL market://details?id=com.program.tycoon", log.ToString());
        Assert.Contains("OpenURL mailto:support@program.example?subject=Program%20feedback", log.ToString());

        Do("click CloseRate");
        Assert.False(Shown("RateWindow"));
        Do("click ShowRating");
        Assert.True(Shown("RateWindow"));
    }

    [Fact]
    public void CarsLeaveTheirStartPointAndParkAfterTheirDistance()
    {
        CarManager cars = GameManager.instance.carManager;
        Do("wait 2.1");
        // After 2.1 seconds exactly one car is out. The first start line holding cars gives both
        // the car and its start point.
        int line = System.Array.FindIndex(cars.aliveCars, l => l.Count > 0);
        CarMover car = cars.aliveCars[line].Single();
        Vector3 start = cars.startPoints[line].position;
        Do("wait 1");
        Assert.True((car.transform.position - start).magnitude > 5);

        // Waits up to fifteen seconds in half-second steps. The car must then be inactive, back in
        // offCars, and farther than offDistance from its start.
        for (int i = 0; i < 30 && car.gameObject.activeSelf; i++)
        {
            Do("wait 0.5");
        }
        Assert.False(car.gameObject.activeSelf);
        Assert.Contains(car, cars.offCars);
        Assert.True((car.transform.position - start).magnitude > car.offDistance);
    }

    [Fact]
    public void SettingsForPaidVersionShowsTheObjectsOfThatVersion()
    {
        SettingsForPaidVersion settings = new GameObject("Settings").AddComponent<SettingsForPaidVersion>();
        GameObject free = new GameObject("Free"), paid = new GameObject("Paid");
        // FreeVersion and PaidVersion are private, so they are set by reflection; renaming them
        // breaks this test at run time.
        typeof(SettingsForPaidVersion).GetField("FreeVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, new[] { free });
        typeof(SettingsForPaidVersion).GetField("PaidVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, new[] { paid });

        settings.TornOnOnjects(true);
        Assert.False(free.activeSelf);
        Assert.True(paid.activeSelf);
        settings.TornOnOnjects(false);
        Assert.True(free.activeSelf);
        Assert.False(paid.activeSelf);
    }

    [Fact]
    public void ClearDataMakesTheNextLoadStartAnew()
    {
        Data.gold = 9999;
        Data.SaveData();
        // Clearing after a save must leave nothing to load, so LoadData starts over at the default
        // 500 gold.
        Data.ClearData();
        Data.LoadData();
        Assert.Equal(500, Data.gold);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefused()
    {
        // After unloading, a new PlayerData reads a file holding a serialized System.Version. It
        // logs the unexpected type and leaves gold at 0, not the default 500.
        Engine.Unload();
        using (FileStream fs = File.Create(Application.persistentDataPath + "/playerDatav0_2.dat"))
        {
            new BinaryFormatter().Serialize(fs, new System.Version(1, 2));
        }

        PlayerData data = new GameObject("PlayerData").AddComponent<PlayerData>();
        Assert.Contains("Unexpected type in save file: System.Version", log.ToString());
        Assert.Equal(0, data.gold);
    }
}
