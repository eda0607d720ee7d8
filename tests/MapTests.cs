/*
 * Drives the map-selection screens with typed clicks and checks the text they print. It covers the
 * star and car-class gates on each level and whether a level can be started. Star, time, car and
 * unlock values set through the static PlayerManager appear on the next screens shown. Commands
 * chain in order: btnPlay then btnNext reach the level groups, btnMapN then btnNext list that
 * group's maps, and btnSelect picks a map.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests : HostTest
{
    static PlayerManager Player => PlayerManager.Instance;

    [Fact]
    public void MapSelectionListsDetailsAndPlays()
    {
        // Two stars on map 0 should show as 2/6 for the first group and as the player's total; the
        // second group has none yet, so it shows 0/6.
        Player.SetMapStar(0, 2);
        string levels = Do("click btnPlay", "click btnNext", "show");
        Assert.Contains("txtstarAmateur = 2/6", levels);
        Assert.Contains("txtstarUrban = 0/6", levels);
        Assert.Contains("txtPlayerStars = 2", levels);

        string list = Do("click btnMap0", "click btnNext", "show");
        Assert.Contains("txtName = Level0", list);
        Assert.Contains("txtName = Level1", list);
        Assert.Contains("txtBestTime = 00:00:00", list);
        Assert.Contains("txtLimitCar = C class or better", list);
        // The line ending right after [btnPlay] means no "(not interactable)" tag follows, so the
        // first map can be played; carriage returns are removed so the check holds with either
        // line ending.
        Assert.Contains("[btnPlay]\n", list.Replace("\r", ""));

        Assert.Contains("txtMapDes = Reach the finish", Do("click btnSelect 2", "show"));
        Assert.DoesNotContain("txtLockStar = 0", list);

        // The half-second wait lets the back transition finish before show runs, so the map list
        // text is gone and the group screen is back.
        string back = Do("click btnBack", "wait 0.5", "show");
        Assert.Contains("txtstarAmateur", back);
        Assert.DoesNotContain("txtName", back);
        Do("click btnBack");
        Assert.True(Host.Named("CarsView").activeSelf);
        Assert.Equal(1, Host.Named("CarPos").transform.childCount);

        // The whole path is clicked again because the previous clicks went back out past the map
        // screens to the garage.
        Do("click btnNext", "click btnMap0", "click btnNext", "click btnSelect 2", "click btnPlay");
        Assert.Contains("[btnPause]", Do("wait 0.1", "show"));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Player.PlayMap);
    }

    [Fact]
    public void LockedMapsAndCarLimitBlockPlay()
    {
        string amateur = Do("click btnPlay", "click btnNext", "click btnMap0", "click btnNext", "click btnSelect 2", "show");
        Assert.Contains("[btnPlay] (not interactable)", amateur);
        Assert.Contains("txtLockStar = 2", amateur);

        // Even with these stars and times, the second group's first map stays blocked, and the
        // class label names the car as the reason. Unlocking car 1 and selecting it then makes
        // btnPlay interactable. The pairing of 6507 with 01:05:07 treats stored times as
        // hundredths of a second.
        Player.SetMapStar(0, 3);
        Player.SetMapStar(1, 1);
        Player.SetMapTime(0, 6507);
        string club = Do("click btnBack", "click btnMap1", "click btnNext", "show");
        Assert.Contains("[btnPlay] (not interactable)", club);
        Assert.Contains("txtLimitCar = B class or better", club);

        Player.Unlock(1);
        Player.SelectedCar = 1;
        Assert.Contains("[btnPlay]\n", Do("click btnSelect 1", "show").Replace("\r", ""));
        Assert.Contains("txtBestTime = 01:05:07", Do("click btnBack", "click btnMap0", "click btnNext", "show"));
    }

    [Fact]
    public void ShopButtonsAskForFreeCoins()
    {
        string log = Do("click btnPlay", "click btnNext", "click btnGetCoins", "click btnGetTicket", "click btnGetNos");
        // Splitting on the marker yields one more piece than there are occurrences, so subtracting
        // one counts the ad requests, one per shop button.
        Assert.Equal(3, log.Split("AdsManager.GetFreeCoins").Length - 1);
    }
}
