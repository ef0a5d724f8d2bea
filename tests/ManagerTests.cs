/*
 * Checks the timed bonuses, the hiring of managers and what they add, the paging of the manager
 * list, and the reward for time away, all through the test host with pinned seeds.
 */
using System;
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest
{
    /// <summary>
    /// Ten seconds after buying, the Bonus button appears. With seed 1 it offers doubled income, so
    /// after Earn each second pays 8 instead of 4 until the five seconds run out.
    /// </summary>
    [Fact]
    public void EarnShowsAnAdThenDoublesTheRentUntilTheBonusRunsOut()
    {
        Do("click Upgrade0", "wait 10.1");
        Assert.True(Shown("Bonus"));
        Do("click Bonus");
        Assert.False(Shown("Bonus"));
        Assert.Equal("Double the income for 5 seconds", Text("BonusText"));

        Do("click Earn");
        long before = Data.gold;
        Do("wait 1");
        Assert.Equal(before + 8, Data.gold);
        Do("wait 5");
        before = Data.gold;
        Do("wait 1");
        Assert.Equal(before + 4, Data.gold);
    }

    [Fact]
    public void TheTapBonusDoublesTapsForTenSeconds()
    {
        // Seed 3 makes the offer the tap bonus: taps pay twice the rent of 100, and once again
        // after ten seconds.
        UnityEngine.Random.InitState(3);
        Do("click Upgrade0", "wait 10.1", "click Bonus");
        Assert.Equal("Each tap brings 2 times more income for 10 seconds", Text("BonusText"));
        Do("click Earn");
        Data.houseSet[0].rent = 100;

        long before = Data.gold;
        Do("click Tap");
        Assert.Equal(200, Data.gold - before);
        Do("wait 10");
        before = Data.gold;
        Do("click Tap");
        Assert.Equal(100, Data.gold - before);
    }

    [Fact]
    public void AHiredManagerTakesThePlaceAndShowsItsAvatar()
    {
        Data.gold = 1000;
        Do("click Manager0");
        Assert.True(Shown("Managers"));
        Assert.Equal("Ahn Wee", Text("ManagerName0"));
        Assert.Equal("500", Text("ManagerPrice0"));
        Assert.Equal("-10% TO MAJOR UPGRADE COST", Text("ManagerSpec0"));

        Do("click Hire0");
        Assert.False(Shown("Managers"));
        Assert.Equal(500, Data.gold);
        Assert.Equal("manager5", GameManager.instance.managersAvatars[0].sprite.name);
        // Hiring costs the shown 500 and stores the 10% discount as 110, the divisor that major
        // upgrades use.
        Assert.Equal(110, GameManager.instance.managerSaleBonyses[0]);

        Do("click Manager0");
        Assert.Equal("ACTIVATE", Text("ManagerPrice0"));
        Assert.Equal("empty", GameManager.instance.managersAvatars[0].sprite.name);
    }

    [Fact]
    public void AnIncomeManagerPaysHisPercentOnTheRent()
    {
        Do("click Upgrade0");
        Data.houseSet[0].rent = 100;
        Data.gold = 40000;
        Do("click Manager1", "click Hire1", "wait 1");
        long before = Data.gold;
        Do("wait 1");
        // Rent of 100 plus the income manager's share makes 101 a second; the first second after
        // hiring is left out of the measure.
        Assert.Equal(before + 101, Data.gold);
    }

    [Fact]
    public void HiringWithoutTheGoldLeavesTheListOpen()
    {
        // Manager 19 costs more than the starting 500, so the list stays open and nothing is
        // bought.
        Do("click Manager0", "click Hire19");
        Assert.True(Shown("Managers"));
        Assert.Equal(500, Data.gold);
        Assert.False(Data.managersData[19].own);
    }

    [Fact]
    public void TheManagerListPagesDownAndUp()
    {
        Do("click Manager0");
        Assert.False(Shown("ManagersUp"));
        Do("click ManagersDown", "wait 1.5");
        Assert.True(Shown("ManagersUp"));
        // Paging down slides the list to y 900 within 1.5 s and shows the up button; a swipe down
        // pages it back to 0.
        Assert.Equal(900, GameObject.Find("ManagerList").transform.localPosition.y, 1);
        Do("swipe down", "wait 1.5");
        Assert.False(Shown("ManagersUp"));
        Assert.Equal(0, GameObject.Find("ManagerList").transform.localPosition.y, 1);
    }

    [Fact]
    public void OfflineEarningsPayEachDistrictsRentForTheSecondsAway()
    {
        Data.houseSet[0].own = Data.houseSet[9].own = Data.houseSet[18].own = true;
        Engine.Quit();
        // The save's time is set 100 seconds back, as a local time string, before the rebuild. The
        // reward must pay the three districts' summed rent for 100 to 101 seconds, and an exact
        // multiple of it, so only whole seconds count.
        Data.time = DateTime.UtcNow.ToLocalTime().AddSeconds(-100).ToString();
        Data.SaveData();
        Engine.Unload();
        Host.Build();

        long before = Data.gold;
        Do("click TakeReward");
        long rent = 4 + 2000 + 17800000;
        Assert.InRange(Data.gold - before, rent * 100, rent * 101);
        Assert.Equal(0, (Data.gold - before) % rent);
        Assert.False(Shown("RewardPanel"));
    }
}
