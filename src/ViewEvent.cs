/// <summary>
/// Every event that a view sends to its presenter.
/// </summary>
public enum ViewEvent
{
    Next, MoreGame, Exit, Game1, Game2, Game3, Rank, Achievement, Rate, Share, Restart, Resume,
    LoadScene, Set, Sound, Blur, CameraChange, ControlChange, MusicVolueChange, SoundVolueChange,
    Back, OpenShop, SelectedLevel, SelectedMap, ColorRest, NextCar, PreCar, BuyCar, FreeCoins,
    Upgrade, ShowColor, ChangeColor, ApplyColor, ShowSign, Sign, Bonus, Pause, Nos
}
