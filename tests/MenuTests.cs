/*
 * Checks the main menu and the promotion popup by clicking through them and reading the printed
 * log, the text fields and the shared state in GameR. The first test follows the menu's store
 * links, opens and closes the popup, goes to the garage and comes back, then takes the exit path.
 * The second test checks which promoted game the popup picks and that it stops opening after three
 * showings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void MenuOpensPulsesAndLeadsEverywhere()
    {
        Assert.Equal(GameStateRALMEVEL.MENU, GameR.gameState);
        // The title's font size is read before and after a short wait, which shows the title is
        // animated over time.
        int size = Get<Text>("txtTitle").fontSize;
        Do("wait 0.2");
        Assert.NotEqual(size, Get<Text>("txtTitle").fontSize);

        string links = Do("click btnGame1", "click btnGame2");
        Assert.Contains("OpenURL market://details?id=com.racing.extreme.speed.fast.dorberex", links);
        Assert.Contains("OpenURL market://details?id=com.racing.highwar.duel.dorberex", links);

        Do("click btnMore");
        Assert.True(Host.Named("PopularizeView").activeSelf);
        Do("click btnClose", "click btnPlay");
        Assert.False(Host.Named("MenuView").activeSelf);
        Assert.Contains("txtCarName = Rookie", Do("show"));

        Do("click btnBack");
        string exit = Do("click btnExit");
        Assert.Contains("RALMEVEL++ExitGame", exit);
        Assert.Contains("Application.Quit", exit);
        Assert.Equal(GameStateRALMEVEL.EXIT, GameR.gameState);
    }

    [Fact]
    public void PromotionShowsOneOfThreeGamesAndIsRefusedAfterThreeShows()
    {
        string shown = Do("click btnMore", "show");
        string[] names = { "Extreme Speed", "Highway Duel", "Speed Storm" };
        string[] ids = { "com.racing.extreme.speed.fast.dorberex", "com.racing.highwar.duel.dorberex", "com.speed.storm.wild.speed.dorberex" };
        // The popup picks one of three games. The index found from the printed name is used to
        // check that the icon and the store link belong to that same game.
        int index = System.Array.FindIndex(names, n => shown.Contains("txtTgName = " + n));
        Assert.True(index >= 0);
        Assert.Same(Get<PopularizeView>("PopularizeView").icons[index], Get<Image>("imgIcon").sprite);
        Assert.Contains("OpenURL market://details?id=" + ids[index], Do("click btnGame3"));

        // Together with the first showing this makes three, so the fourth btnMore leaves the popup
        // closed.
        Do("click btnClose", "click btnMore", "click btnClose", "click btnMore", "click btnClose");
        Do("click btnMore");
        Assert.False(Host.Named("PopularizeView").activeSelf);
    }
}
