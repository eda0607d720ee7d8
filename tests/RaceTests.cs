/*
 * Runs whole races on the first map through typed commands and checks the gameplay, results, pause
 * and settings screens and what they save. Race walks from the garage to map 0 and starts it, then
 * runs one more command, by default a short wait so the level can load. Cars are placed with move
 * commands: putting a car at z 100 ends its race, and placing the computer cars AI1 and AI2 ahead
 * beforehand lowers the player's rank. Player progress lives in the static PlayerManager and
 * settings in SetManager, so values set before or during a race are read back after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : HostTest
{
    static PlayerManager Player => PlayerManager.Instance;

    /// <summary>Starts a race on the first map, then runs the next command.</summary>
    static string Race(string next = "wait 0.1") => Do("click btnPlay", "click btnNext", "click btnMap0", "click btnNext", "click btnPlay", next);

    /// <summary>
    /// The first child under All Audio Sources is the engine sound; its playing state and volume
    /// show whether pause and sound settings reached the car.
    /// </summary>
    static AudioSource Engine() => Host.Named("Car0(Clone)").transform.FindChild("All Audio Sources").GetChild(0).GetComponent<AudioSource>();

    [Fact]
    public void RaceWithNitroAndFlightEndsWithSavedResults()
    {
        // With a single nitro charge, Nos is expected back at 0 even after two presses.
        Player.Nos = 1;
        string log = Race();
        Assert.Contains("RALMEVEL++LoadGame", log);
        Assert.Contains("AdsManager.HideBanner", log);
        Assert.Equal(GameStateRALMEVEL.GAMEPLAY, GameR.gameState);
        GameObject car = Host.Named("Car0(Clone)");
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.False(car.GetComponent<RCC_AICarController>().enabled);

        // Holding the car 2 units up for 1.5 seconds earns the 20-coin flight bonus. With the
        // 10-coin nitro bonus the results total 30, and the player's Coins becomes 30.
        Do("click btnNos", "click btnNos", "move Car0(Clone) 0 2 10", "wait 1.5");
        Assert.Equal(0, Player.Nos);
        string over = Do("move Car0(Clone) 0 0 100", "show");
        Assert.Contains("RALMEVEL++GameOver", over);
        Assert.Contains("txtRank = 1", over);
        Assert.Contains("txtTime = 00:01:", over);
        Assert.Contains("txtFlyCoins = 20", over);
        Assert.Contains("txtNitroCoins = 10", over);
        Assert.Contains("txtCoins = 30", over);
        Assert.All(Get<OverView>("OverView").stars, s => Assert.Equal(Color.white, s.color));
        Assert.False(Host.Named("GameView").activeSelf);
        Assert.Equal(30, Player.Coins);
        Assert.Equal(3, Player.GetMapStar(0));
        // The saved time for this short run falls between 150 and 190, which matches the 00:01:
        // shown on the results screen.
        Assert.InRange(Player.GetMapTime(0), 150, 190);
    }

    [Fact]
    public void RankStarsAndBestTimeFollowTheComputerCars()
    {
        Race();
        // AI1 is placed at z 98 and given a second to finish first, so the player ranks 2 and
        // earns 2 stars. This run's best time is kept for the next check.
        Assert.Contains("txtRank = 2", Do("move AI1 0 0 98", "wait 1", "move Car0(Clone) 0 0 100", "show"));
        Assert.Equal(2, Player.GetMapStar(0));
        int best = Player.GetMapTime(0);

        Do("click btnRestart", "wait 0.1");
        // With two computer cars ahead the player ranks 3 and the second star turns grey. Neither
        // the stored stars nor the best time drop, so a worse result does not replace a better
        // one.
        Assert.Contains("txtRank = 3", Do("move AI1 0 0 98", "move AI2 1 0 99", "wait 2", "move Car0(Clone) 0 0 100", "show"));
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), Get<OverView>("OverView").stars[1].color);
        Assert.Equal(2, Player.GetMapStar(0));
        Assert.Equal(best, Player.GetMapTime(0));
    }

    [Fact]
    public void OutOfFuelOpensThePausePanelWithRestart()
    {
        Race();
        // Fuel runs out between 9.5 and 10.5 seconds. At 9.5 the pause panel is still closed; one
        // second later its restart image shows and time is stopped.
        Do("wait 9.5");
        Assert.False(Host.Named("PauseView").activeSelf);
        Do("wait 1");
        Assert.True(Host.Named("imgRestart").activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseMenuPausesSetsAndResumes()
    {
        Race("click btnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameStateRALMEVEL.PAUSE, GameR.gameState);
        // Pausing disables every audio source in the scene, not only the player's car.
        Assert.All(Object.FindObjectsOfType<AudioSource>(), a => Assert.False(a.enabled));

        Do("click btnSound", "click btnBlur");
        Assert.False(Host.Named("imgSound").activeSelf);
        Assert.True(Host.Named("imgBlur").activeSelf);

        // The hood camera maps to FPS mode and dropCamera 1, and the picked control shows only the
        // third InputSystem child. The music slider is not applied while the panel is open:
        // MusicVolume stays 1 until btnCloseSet, then becomes 0.4.
        Do("click btnShowSet", "click btnCameraHood", "pick dropControl 2", "slide musicSlider 0.4");
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);
        Assert.Equal(1, Get<Dropdown>("dropCamera").value);
        Assert.Equal(Host.Named("btnCameraHood").transform.position, Host.Named("imgCurrentCamera").transform.position);
        Assert.Equal(Host.Named("btnWheel").transform.position, Host.Named("imgCurrentControll").transform.position);
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Host.Named("InputSystem").transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal(1, SetManager.Instance.MusicVolume);

        Do("click btnCloseSet", "click btnResume");
        Assert.Equal(0.4f, SetManager.Instance.MusicVolume);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Host.Named("GameView").activeSelf);
        Assert.True(Engine().isPlaying);

        // From the pause menu, btnMenu leaves the race and returns to the Garage scene.
        string log = Do("click btnPause", "click btnRank", "click btnLevel", "click btnGame1", "click btnGame2", "click btnMenu");
        Assert.Contains("U3dCall.ShowLeaderboardsRequested", log);
        Assert.Contains("U3dCall.ShowAchievementsRequested", log);
        Assert.Contains("id=com.racing.highwar.duel.dorberex", log);
        Assert.Contains("RALMEVEL++ExitMenu", log);
        Assert.Equal("Garage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsPersistAndRestartReloadsTheLevel()
    {
        Race();
        // These settings are made before btnRestart and read back from the reloaded level's
        // settings panel. The back camera gives dropCamera 2, the arrow gives dropControl 1, and
        // sound stays off with the slider at 0.5.
        Do("click btnPause", "click btnSound", "click btnShowSet", "click btnCameraBack", "click btnArrow", "slide soundSlider 0.5", "click btnCloseSet");
        GameMgr old = GameMgr.Instance;
        // Restart shows an interstitial ad and the Load screen. About a second later a new GameMgr
        // replaces the old one, and the engine picks up the saved sound volume.
        Assert.Contains("Ads.showAdMobInterstitialOnly", Do("click btnRestart"));
        Assert.True(Host.Named("Load").activeSelf);
        Do("wait 1.1");
        Assert.NotSame(old, GameMgr.Instance);
        Assert.Equal(0.5f, Engine().volume);

        Do("click btnPause", "click btnShowSet");
        Assert.Equal(2, Get<Dropdown>("dropCamera").value);
        Assert.Equal(1, Get<Dropdown>("dropControl").value);
        Assert.False(Host.Named("imgSound").activeSelf);
        Assert.Equal(0.5f, Get<Slider>("soundSlider").value);
    }

    [Fact]
    public void ResultsScreenButtons()
    {
        Race();
        Do("move Car0(Clone) 0 0 100");
        string log = Do("click btnRank", "click btnLevel", "click btnRate", "click btnRate2", "click btnShare", "click btnGame1", "click btnGame2", "click btnClose");
        // btnRate and btnRate2 both send a rating call, hence two occurrences, and the close
        // button hides imgRate.
        Assert.Equal(2, log.Split("U3dCall.RateGame").Length - 1);
        Assert.Contains("U3dCall.ShowLeaderboardsRequested 3 1", log);
        Assert.Contains("U3dCall.ShowAchievementsRequested 3", log);
        Assert.Contains("U3dCall.ShareOther", log);
        Assert.Contains("id=com.racing.extreme.speed.fast.dorberex", log);
        Assert.False(Host.Named("imgRate").activeSelf);

        // btnNext goes back to the menu. The coins read 0 afterwards because neither flight nor
        // nitro was used in this race.
        Assert.Contains("RALMEVEL++ExitMenu", Do("click btnNext"));
        Assert.Equal(GameStateRALMEVEL.MENU, GameR.gameState);
        Assert.Contains("txtPlayerCoins = 0", Do("wait 0.1", "click btnPlay", "show"));
    }

    [Fact]
    public void GameManagerStateAndPackageCheck()
    {
        Assert.Equal(GameStateRALMEVEL.MENU, GameR.gameState);
        Race();
        Do("click btnPause");
        Assert.Equal(GameStateRALMEVEL.PAUSE, GameR.gameState);
        Do("click btnResume", "move Car0(Clone) 0 0 100");
        Assert.Equal(GameStateRALMEVEL.GAMEOVER, GameR.gameState);
        GameManager.SetPackage("com.example.racing");
        Assert.Equal("com.example.racing", GameR.packageName);
        Assert.False(GameManager.CheckPackage());
    }
}
