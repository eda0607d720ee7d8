/*
 * Drives the car-selection screen through HostTest's text commands and checks the player's stored
 * state and the text the screen prints. The constructor clicks btnPlay, so each test begins in the
 * car view on car 0. Do runs commands such as click, wait and show and returns text that the
 * assertions search: a dump of the screen, or logged calls and refusals. Host.Named and Get reach
 * scene objects directly, and tests write PlayerManager values before clicking so that the screen
 * works from them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : HostTest
{
    static PlayerManager Player => PlayerManager.Instance;

    public GarageTests()
    {
        Do("click btnPlay");
    }

    [Fact]
    public void BrowseCyclesThroughTheCars()
    {
        // Every car switch is followed by a half-second wait before the next step. One step
        // forward shows car 1: priced 3000, locked, and so btnNext cannot be pressed.
        string shown = Do("click btnNextCar", "wait 0.5", "show");
        Assert.Contains("txtCarName = Street", shown);
        Assert.Contains("txtCarCoin = 3000", shown);
        Assert.Contains("[btnNext] (not interactable)", shown);
        Assert.True(Host.Named("objLock").activeSelf);
        Assert.Same(Get<CarsView>("CarsView").carLevel[1], Get<Image>("imgLevel").sprite);
        // The speed bar fills as the car's speed over 300, so 190 gives 0.633 to three decimals.
        Assert.Equal(190 / 300f, Get<Image>("imgSpeed").fillAmount, 3);
        // The shown model is a clone placed under CarPos.
        Assert.Equal("Car1(Clone)", Host.Named("CarPos").transform.GetChild(0).name);

        // Two steps back from car 1 pass car 0 and wrap round to car 3, Legend.
        Assert.Contains("txtCarName = Legend", Do("click btnPreCar", "wait 0.5", "click btnPreCar", "wait 0.5", "show"));
        // After three switches only one model is left under CarPos, so each switch replaces the
        // previous one.
        Assert.Equal(1, Host.Named("CarPos").transform.childCount);
    }

    [Fact]
    public void BuyPaysInCoinsOrNosAndUnlocks()
    {
        Player.Coins = 3500;
        Player.Nos = 50;
        string shown = Do("click btnNextCar", "wait 0.5", "click btnBuyCar", "show");
        // 3500 coins less the 3000 price leaves 500.
        Assert.Equal(500, Player.Coins);
        Assert.False(Player.IsLocked(1));
        // Once car 1 is unlocked, btnNext loses the "(not interactable)" mark. Removing carriage
        // returns makes the check work with either line ending.
        Assert.Contains("[btnNext]\n", shown.Replace("\r", ""));
        Do("click btnPreCar", "wait 0.5", "click btnPreCar", "wait 0.5", "click btnBuyCar");
        // Car 3 is paid in Nos: they fall from 50 to 0 while coins stay at 500.
        Assert.Equal(0, Player.Nos);
        Assert.Equal(500, Player.Coins);
        Assert.False(Player.IsLocked(3));
    }

    [Fact]
    public void BuyShortOfMoneyChangesNothing()
    {
        // 2999 is one coin short of car 1's 3000, so the purchase is refused.
        Player.Coins = 2999;
        Do("click btnNextCar", "wait 0.5", "click btnBuyCar");
        Player.Coins = 5000;
        Do("click btnPreCar", "wait 0.5", "click btnPreCar", "wait 0.5", "click btnBuyCar");
        Assert.True(Player.IsLocked(1));
        Assert.True(Player.IsLocked(3));
        // Even with 5000 coins car 3 stays locked and no coins are taken, because its price is not
        // in coins.
        Assert.Equal(5000, Player.Coins);
    }

    [Fact]
    public void UpgradePaysAndRaisesTheStat()
    {
        Player.Coins = 1000;
        string shown = Do("click btnUp", "click btnUpSpeed", "click btnUpFuel", "click btnUpFuel", "show");
        // Spending is 100 for speed 1 to 2, then 100 and 200 for fuel 1 to 3. That totals 400,
        // matching the next costs of 200 and 300 (level times 100).
        Assert.Equal(600, Player.Coins);
        Assert.Contains("txtLevelSpeed = Lv.2", shown);
        Assert.Contains("txtCurrentSpeed = 170", shown);
        Assert.Contains("txtNextSpeed = 180", shown);
        Assert.Contains("txtSpeedUpCoins = 200", shown);
        Assert.Contains("txtLevelFuel = Lv.3", shown);
        Assert.Contains("txtFuelUpCoins = 300", shown);
        Assert.Equal(12, Car.cars[0].CurrentFuel);
    }

    [Fact]
    public void UpgradeIsRefusedAtMaxOrWhenShort()
    {
        Player.Coins = 399;
        // Stat 1 is set straight to Car.MaxLevel and stat 3 to level 3. The view is then reopened
        // through btnBack and btnPlay.
        Player.SetLevel(0, 1, Car.MaxLevel);
        Player.SetLevel(0, 3, 3);
        string shown = Do("click btnBack", "click btnPlay", "click btnUp", "click btnUpBrake", "click btnUpAcc", "show");
        // Neither refused upgrade takes coins, and stat 3 stays at 3.
        Assert.Equal(399, Player.Coins);
        Assert.Contains("txtNextBrake = Max", shown);
        Assert.Contains("txtLevelBrake = Lv.5", shown);
        Assert.Equal(3, Player.GetLevel(0, 3));
        Do("click btnUpSpeed");
        // The speed upgrade still succeeds and takes 100 of the 399 coins.
        Assert.Equal(299, Player.Coins);
    }

    /// <summary>
    /// Colour of the first Renderer in the shown car model.
    /// </summary>
    static Color BodyColor() => Host.Named("CarPos").transform.GetChild(0).GetComponentsInChildren<Renderer>()[0].material.color;

    [Fact]
    public void PaintPreviewsAppliesAndRestores()
    {
        Color swatch3 = Get<Image>("btnColor3").color, swatch5 = Get<Image>("btnColor5").color;
        Do("click btnColor", "click btnColor3");
        // Choosing a swatch previews its colour on the car at once.
        Assert.Equal(swatch3, BodyColor());
        Do("click btnBack");
        // Leaving the paint panel without applying restores white and hides it.
        Assert.Equal(Color.white, BodyColor());
        Assert.False(Host.Named("imgColor").activeSelf);

        Do("click btnColor", "click btnColor5", "click btnApplyColor", "click btnBack");
        Assert.Equal(swatch5, BodyColor());
        Do("click btnBack", "click btnPlay");
        // An applied colour survives a trip to the menu and back.
        Assert.Equal(swatch5, BodyColor());
    }

    [Fact]
    public void SignInGivesTicketsOnceADay()
    {
        string shown = Do("click btnShowSign", "show");
        Assert.Contains("[btnSign0]", shown);
        // Slot 0 is claimable now; slot 1 counts down a full day.
        Assert.Contains("txtSign1 = 24:00:00", shown);
        Do("click btnSign0");
        Assert.Equal(1, Player.Tickets);
        // Right after a claim, slot 1 has no active button, so the click is refused.
        Assert.Contains("no button btnSign1", Do("click btnShowSign", "click btnSign1"));

        Player.SignTime = DateTime.Now.AddDays(-1);
        Do("click btnSignClose", "click btnShowSign", "click btnSign1");
        // Back-dating the last claim by a day makes slot 1 claimable; it adds 2 tickets, 1 to 3.
        Assert.Equal(3, Player.Tickets);
        Assert.Equal(2, Player.SignCount);
    }

    [Fact]
    public void SignInRefusesTooEarlyOrOutOfTurn()
    {
        Do("click btnShowSign", "click btnSign0", "click btnShowSign");
        // The hidden buttons are forced active so that their clicks reach the handler. Claiming
        // slot 1 early, or skipping to slot 2, leaves tickets and the count at 1.
        Host.Named("btnSign1").SetActive(true);
        Do("click btnSign1");
        Player.SignTime = DateTime.Now.AddDays(-2);
        Do("click btnShowSign");
        Host.Named("btnSign2").SetActive(true);
        Do("click btnSign2");
        Assert.Equal(1, Player.Tickets);
        Assert.Equal(1, Player.SignCount);
    }

    [Fact]
    public void SignCountdownRunsToTheNextClaimOnEveryDay()
    {
        Player.SignCount = 4;
        Player.SignTime = DateTime.Now.AddDays(-1).AddSeconds(2);
        // With the next claim due in 2 seconds, slot 4 shows a countdown under ten seconds.
        Assert.Contains("txtSign4 = 00:00:0", Do("click btnShowSign", "show"));
        string shown = Do("wait 3.5", "show");
        Assert.Contains("[btnSign4]", shown);
        // After 3.5 seconds the countdown is gone and slot 4's button shows.
        Assert.DoesNotContain("txtSign4 =", shown);
    }

    [Fact]
    public void BonusSpendsATicketForDrawnCoins()
    {
        Player.Tickets = 1;
        Do("click btnBonus", "click btnBonusStart");
        Assert.Equal(0, Player.Tickets);
        // The balance afterwards must be one of the prizes in the bonus's coins array.
        Assert.Contains(Player.Coins, Get<Bonus>("imgBonus").coins);
        int coins = Player.Coins;
        Do("click btnBonusStart");
        // With no ticket left, a second start changes nothing.
        Assert.Equal(coins, Player.Coins);
        Assert.Contains("txtPlayerCoins = " + coins, Do("click btnBonusBack", "show"));
    }

    [Fact]
    public void PlatformButtonsReachTheirCalls()
    {
        Player.SetMapStar(0, 2);
        string log = Do("click btnRate", "click btnShare", "click btnRank", "click btnLevel", "click btnGetFreeCoins", "click btnGetCoins", "click btnGame1", "click btnGame2");
        Assert.Contains("U3dCall.RateGame", log);
        Assert.Contains("U3dCall.ShareOther", log);
        // Star count 2 for map 0 goes into both the leaderboard and the achievements calls.
        Assert.Contains("U3dCall.ShowLeaderboardsRequested 2 1", log);
        Assert.Contains("U3dCall.ShowAchievementsRequested 2", log);
        // Both free-coin buttons reach AdsManager.GetFreeCoins, counted as the parts of the split
        // less one.
        Assert.Equal(2, log.Split("AdsManager.GetFreeCoins").Length - 1);
        Assert.Contains("id=com.racing.extreme.speed.fast.dorberex", log);
        Assert.Contains("id=com.racing.highwar.duel.dorberex", log);
    }

    [Fact]
    public void BackReturnsToMenuAndNextKeepsTheShownCar()
    {
        Do("click btnBack");
        Assert.True(Host.Named("MenuView").activeSelf);
        Assert.False(Host.Named("CarsView").activeSelf);
        Player.Unlock(1);
        Do("click btnPlay", "click btnNextCar", "wait 0.5", "click btnNext");
        Assert.Equal(1, Player.SelectedCar);
        Assert.True(Host.Named("MapView").activeSelf);
        // Pressing next with car 1 shown selects it and opens the map view, and the car stand is
        // no longer active.
        Assert.False(Host.Named("CarPos").activeInHierarchy);
    }
}
