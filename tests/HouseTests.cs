/*
 * Drives houses and districts through clicks, taps, swipes and waits on the test host, and checks
 * gold, labels and saved state. Numbers start from the first-start save, where 500 gold buys house
 * 0 for 10 and the house then rents for 4 a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseTests : GameTest
{
    /// <summary>
    /// A restart quits, unloads and rebuilds the scene, so the 490 gold and the owned house 0 must
    /// come back from the save.
    /// </summary>
    [Fact]
    public void FirstStartMakesTheDefaultSaveAndARestartResumesIt()
    {
        Assert.DoesNotContain("Error", log.ToString());
        Assert.True(Shown("RewardPanel"));
        Assert.Equal("500", Text("Gold"));
        Assert.Equal(27, Data.houseSet.Count(h => !h.own));
        Assert.Equal(20, Data.managersData.Count(m => !m.own));

        Do("click Upgrade0");
        Restart();

        Assert.Equal("490", Text("Gold"));
        Assert.True(Data.houseSet[0].own);
    }

    [Fact]
    public void UpgradeButtonBuysThenUpgradesAHouse()
    {
        Assert.True(Shown("Lock"));
        Assert.True(Shown("Arrows"));
        Assert.False(GameObject.Find("Upgrade2").GetComponent<Button>().interactable);

        Do("click Upgrade0");
        Assert.Equal("490", Text("Gold"));
        Assert.Equal("50", Text("Price0"));
        Assert.Equal("4/SEC", Text("Rent0"));
        Assert.False(Shown("Lock"));
        Assert.False(Shown("Arrows"));

        // The second click is the first upgrade: it takes the shown 50, leaving 440, and the price
        // and rent then become 100 and 5.
        Do("click Upgrade0");
        Assert.Equal("440", Text("Gold"));
        Assert.Equal("100", Text("Price0"));
        Assert.Equal("5/SEC", Text("Rent0"));
    }

    [Fact]
    public void UpgradePriceDoublesThenTakesTheMajorStepWithTheManagersDiscountThenAFifth()
    {
        HouseSetings house = Data.houseSet[0];
        house.own = true;
        house.upgradeLVL = 8;
        house.priseUp = 1000;
        house.rent = 100;
        Data.gold = 1000000;
        // Seating manager 0 in district 0, place 0, and then calling SetManagerBonuses applies the
        // 10% major-upgrade discount, which is held as 110.
        Data.managersData[0].curretDistrict = 0;
        Data.managersData[0].curretPlace = 0;
        GameManager.instance.SetManagerBonuses();

        Do("click Upgrade0");
        Assert.Equal(2000, house.priseUp);
        Assert.Equal(130, house.rent);
        Do("click Upgrade0");
        // The arithmetic is in integers: 2000 × 10 = 20000, then / 110 = 181 after truncation,
        // then × 100 = 18100. The next upgrade divides this by 5 to give 3620.
        Assert.Equal(2000 * 10 / 110 * 100, house.priseUp);
        Do("click Upgrade0");
        Assert.Equal(2000 * 10 / 110 * 100 / 5, house.priseUp);
        Assert.Equal(219, house.rent);
        Assert.Equal(11, house.upgradeLVL);
    }

    [Fact]
    public void UpgradeWithoutTheGoldChangesNothing()
    {
        // Neither buying house 2 nor upgrading house 0 at a price of 501 against 500 gold may
        // change gold, ownership or level.
        GameManager.instance.UpgradeButton(2);
        Data.houseSet[0].own = true;
        Data.houseSet[0].priseUp = 501;
        GameManager.instance.UpgradeButton(0);

        Assert.Equal(500, Data.gold);
        Assert.False(Data.houseSet[2].own);
        Assert.Equal(0, Data.houseSet[0].upgradeLVL);
    }

    [Fact]
    public void HomeButtonHidesAndShowsTheHousePanel()
    {
        Do("click Home0");
        Assert.False(Shown("House0"));
        Do("click Home0");
        Assert.True(Shown("House0"));
    }

    [Fact]
    public void TappingTheMainHouseBringsTheDistrictsRent()
    {
        // Buying leaves 490, and the tap adds house 0's rent of 4. The floating text, the single
        // rent sprite and the hidden hint appear at once. The bounce shows after 0.05 s and the
        // hint returns after 3 s.
        Do("click Upgrade0", "click Tap");
        Assert.Equal(494, Data.gold);
        Assert.Equal("4", GameObject.Find("RentText5").GetComponent<TextMesh>().text);
        Assert.Single(GameManager.instance.textManager.aliveRentSprite);
        Assert.False(Shown("TapHint"));

        Do("wait 0.05");
        Assert.True(GameObject.Find("MainHouse0").transform.localScale.x > 1);
        Do("wait 3");
        Assert.True(Shown("TapHint"));
    }

    [Fact]
    public void ACriticalTapPaysDoubleAndShowsABigText()
    {
        Do("click Upgrade0");
        bool critical = false;
        // Taps once a second, up to 20 times, until one tap pays double. The newest text must show
        // the sum paid, at size 5 for a critical tap and 3 otherwise. The pinned seed brings a
        // critical within the loop.
        for (int i = 0; i < 20 && !critical; i++)
        {
            Do("wait 1");
            long before = Data.gold;
            Do("click Tap");
            critical = Data.gold - before == 8;
            TextMesh shown = GameManager.instance.textManager.AliverentTexts.Last().selfText;
            Assert.Equal(critical ? "8" : "4", shown.text);
            Assert.Equal(critical ? 5 : 3, shown.characterSize);
        }
        Assert.True(critical);
    }

    [Fact]
    public void EverySecondEachDistrictPaysItsRent()
    {
        Do("click Upgrade0");
        // House 9 is owned directly. After half a second only Bar0 is half full, and after 1.05 s
        // both districts have paid, 4 plus 2000.
        Data.houseSet[9].own = true;
        Do("wait 0.5");
        Assert.Equal(0.5f, GameObject.Find("Bar0").GetComponent<Scrollbar>().size, 1);
        Assert.Equal(0, GameObject.Find("Bar1").GetComponent<Scrollbar>().size);

        Do("wait 0.55");
        Assert.Equal(490 + 4 + 2000, Data.gold);
        Assert.Equal("2004/SEC", Text("PerSecond"));
    }

    [Fact]
    public void SwipeDownMovesToTheNextDistrict()
    {
        // A swipe down hides the house buttons during the move. After a second the camera stands
        // at z 250 in district 1, whose first house is locked and priced 7500K.
        Do("click Upgrade0", "swipe down");
        Assert.False(Shown("HomesButtons"));

        Do("wait 1");
        Assert.Equal(1, GameManager.instance.curretDistrict);
        Assert.Equal(250, GameObject.Find("CameraHolder").transform.position.z, 1);
        Assert.Equal("7500K", Text("Price0"));
        Assert.Equal("0/SEC", Text("Rent0"));
        Assert.True(Shown("Lock"));
    }

    [Fact]
    public void DistrictsStopAtTheFirstAndTheLast()
    {
        Do("swipe up", "wait 1");
        Assert.Equal(0, GameManager.instance.curretDistrict);
        // Swiping up from the first district, or down past the third, changes nothing; each
        // district lies 250 further along z.
        Do("swipe down", "wait 1", "swipe down", "wait 1", "swipe down", "wait 1");
        Assert.Equal(2, GameManager.instance.curretDistrict);
        Assert.Equal(500, GameObject.Find("CameraHolder").transform.position.z, 1);
    }
}
