using System;
using UnityEngine;

/// <summary>
/// The player's data, kept in PlayerPrefs. A new player owns car 0 and has no coins, nos or tickets.
/// </summary>
public class PlayerManager
{
    private static PlayerManager instance;

    public static PlayerManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerManager();
            }
            return instance;
        }
    }

    public int Coins { get { return PlayerPrefs.GetInt("Coins"); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int Nos { get { return PlayerPrefs.GetInt("Nos"); } set { PlayerPrefs.SetInt("Nos", value); } }
    public int Tickets { get { return PlayerPrefs.GetInt("Tickets"); } set { PlayerPrefs.SetInt("Tickets", value); } }
    public int SelectedCar { get { return PlayerPrefs.GetInt("SelectedCar"); } set { PlayerPrefs.SetInt("SelectedCar", value); } }
    /// <summary>
    /// The map being played.
    /// </summary>
    public int PlayMap { get { return PlayerPrefs.GetInt("PlayMap"); } set { PlayerPrefs.SetInt("PlayMap", value); } }
    /// <summary>
    /// Days of sign-in claimed so far.
    /// </summary>
    public int SignCount { get { return PlayerPrefs.GetInt("SignCount"); } set { PlayerPrefs.SetInt("SignCount", value); } }
    /// <summary>
    /// The time of the last claim; a new player's is long past.
    /// </summary>
    public DateTime SignTime
    {
        get { return new DateTime(long.Parse(PlayerPrefs.GetString("SignTime", "0"))); }
        set { PlayerPrefs.SetString("SignTime", value.Ticks.ToString()); }
    }

    /// <summary>
    /// The sum of the best stars of all maps.
    /// </summary>
    public int Star
    {
        get
        {
            int star = 0;
            foreach (MapArgs map in MapViewPresenter.maps)
            {
                star += GetMapStar(map.id);
            }
            return star;
        }
    }

    public bool IsLocked(int car)
    {
        return PlayerPrefs.GetInt("CarLock" + car, car == 0 ? 0 : 1) == 1;
    }

    public void Unlock(int car)
    {
        PlayerPrefs.SetInt("CarLock" + car, 0);
    }

    /// <summary>
    /// Upgrade level of a stat: 0 speed, 1 brake, 2 fuel, 3 acceleration.
    /// </summary>
    public int GetLevel(int car, int stat)
    {
        return PlayerPrefs.GetInt("Level" + car + "_" + stat);
    }

    public void SetLevel(int car, int stat, int level)
    {
        PlayerPrefs.SetInt("Level" + car + "_" + stat, level);
    }

    public Color GetColor(int car)
    {
        return new Color(PlayerPrefs.GetFloat("ColorR" + car, 1), PlayerPrefs.GetFloat("ColorG" + car, 1), PlayerPrefs.GetFloat("ColorB" + car, 1));
    }

    public void SetColor(int car, Color color)
    {
        PlayerPrefs.SetFloat("ColorR" + car, color.r);
        PlayerPrefs.SetFloat("ColorG" + car, color.g);
        PlayerPrefs.SetFloat("ColorB" + car, color.b);
    }

    public int GetMapStar(int map)
    {
        return PlayerPrefs.GetInt("MapStar" + map);
    }

    public void SetMapStar(int map, int star)
    {
        PlayerPrefs.SetInt("MapStar" + map, star);
    }

    /// <summary>
    /// Best time of a map in hundredths of a second; 0 when the map was never finished.
    /// </summary>
    public int GetMapTime(int map)
    {
        return PlayerPrefs.GetInt("MapTime" + map);
    }

    public void SetMapTime(int map, int time)
    {
        PlayerPrefs.SetInt("MapTime" + map, time);
    }
}
