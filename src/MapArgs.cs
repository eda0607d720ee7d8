/// <summary>
/// A map of the table and its state for the map view; index is its place in the shown list.
/// </summary>
public class MapArgs
{
    public int id;
    public int index;
    public int category;
    public int sceneId;
    public int gameMode;
    public int limitCar;
    public int lockedStarNum;
    public int star;
    public bool locked;
    public bool isPlay;
    public int bestMin;
    public int bestSecond;
    public int bestMillisecond;
}

/// <summary>
/// Stars won and stars there are per category, and the category last chosen.
/// </summary>
public class SelectGameLevelArgs
{
    public int amateurCurrentStar;
    public int amateurAllStar;
    public int urbanCurrentStar;
    public int urbanAllStar;
    public int clubCurrentStar;
    public int clubAllStar;
    public int professionCurrentStar;
    public int professionAllStar;
    public int mapListID;
}
