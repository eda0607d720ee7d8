/// <summary>
/// One value per CarsView.carLevel sprite, in the same order.
/// </summary>
public enum CarLevel
{
    C, B, A, S
}

/// <summary>
/// A car of the garage: its table values and the player's upgrades. Stats are indexed 0 speed,
/// 1 brake, 2 fuel, 3 acceleration; each has 5 levels, stored from 0.
/// </summary>
public class Car
{
    public const int MaxLevel = 4;

    public static readonly Car[] cars =
    {
        new Car(0, "Rookie", 0, true, CarLevel.C, 160, 2000, 10, 3000),
        new Car(1, "Street", 3000, true, CarLevel.B, 190, 2500, 14, 4000),
        new Car(2, "Club", 8000, true, CarLevel.A, 220, 3000, 18, 5000),
        new Car(3, "Legend", 50, false, CarLevel.S, 250, 3500, 22, 6000)
    };

    private static readonly int[] steps = { 10, 200, 1, 300 };

    public int id;
    public string name;
    public int price;
    /// <summary>
    /// True when the price is in coins, false when in nos.
    /// </summary>
    public bool CoinsOrDia;
    public CarLevel carLevel;
    private int[] values;

    public Car(int id, string name, int price, bool coinsOrDia, CarLevel carLevel, int speed, int brake, int fuel, int acc)
    {
        this.id = id;
        this.name = name;
        this.price = price;
        CoinsOrDia = coinsOrDia;
        this.carLevel = carLevel;
        values = new int[] { speed, brake, fuel, acc };
    }

    public bool Locked { get { return PlayerManager.Instance.IsLocked(id); } }

    public int SpeedLevel { get { return Level(0); } }
    public int BrakeLevel { get { return Level(1); } }
    public int FuelLevel { get { return Level(2); } }
    public int AccLevel { get { return Level(3); } }

    public int CurrentMaxSpeed { get { return Value(0, 0); } }
    public int CurrentBrake { get { return Value(1, 0); } }
    public int CurrentFuel { get { return Value(2, 0); } }
    public int CurrentAcc { get { return Value(3, 0); } }

    public int NextMaxSpeed { get { return Value(0, 1); } }
    public int NextBrake { get { return Value(1, 1); } }
    public int NextFuel { get { return Value(2, 1); } }
    public int NextAcc { get { return Value(3, 1); } }

    public int NextSpeedCoins { get { return UpCoins(0); } }
    public int NextBrakeCoins { get { return UpCoins(1); } }
    public int NextFuelCoins { get { return UpCoins(2); } }
    public int NextAccCoins { get { return UpCoins(3); } }

    public bool SpeedMax { get { return IsMax(0); } }
    public bool BrakeMax { get { return IsMax(1); } }
    public bool FuelMax { get { return IsMax(2); } }
    public bool AccMax { get { return IsMax(3); } }

    public int Level(int stat)
    {
        return PlayerManager.Instance.GetLevel(id, stat);
    }

    /// <summary>
    /// Base value plus one step per level, with more extra levels.
    /// </summary>
    public int Value(int stat, int more)
    {
        return values[stat] + (Level(stat) + more) * steps[stat];
    }

    public int UpCoins(int stat)
    {
        return 100 * (Level(stat) + 1);
    }

    public bool IsMax(int stat)
    {
        return Level(stat) >= MaxLevel;
    }
}
