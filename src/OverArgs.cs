/// <summary>
/// The results of a race.
/// </summary>
public class OverArgs
{
    public int star;
    public int rank;
    public int minute;
    public int second;
    public int millisecond;
    public int flyTime;
    public int flyCoins;
    public int NosTime;
    public int NosCoins;
    public int safeTime;
    public int safeCoins;
    public int allCoins;
}
