/*
 * Runs the map screen: ShowPanel shows the player's balances and each category's star totals,
 * picking a category lists and refreshes its maps and selects the first, and LoadScene saves the
 * chosen map and loads its scene. Refresh updates records of the static maps table in place and
 * returns the same record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(MapView))]
public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    /// <summary>
    /// Two maps per category (0 amateur, 1 urban, 2 club, 3 professional): scene, mode, the lowest
    /// car level allowed and the stars needed.
    /// </summary>
    public static readonly MapArgs[] maps =
    {
        Map(0, 0, 0, 0, CarLevel.C, 0), Map(1, 0, 1, 1, CarLevel.C, 2),
        Map(2, 1, 2, 0, CarLevel.B, 4), Map(3, 1, 3, 1, CarLevel.B, 6),
        Map(4, 2, 0, 0, CarLevel.A, 9), Map(5, 2, 1, 1, CarLevel.A, 12),
        Map(6, 3, 2, 0, CarLevel.S, 15), Map(7, 3, 3, 1, CarLevel.S, 18)
    };

    /// <summary>
    /// The category last picked; ShowLevels passes it back to the view as mapListID.
    /// </summary>
    private int category;
    /// <summary>
    /// Id of the selected map, read by LoadScene; it is also its index in maps, since the table's
    /// ids match their positions.
    /// </summary>
    private int mapId;

    private static MapArgs Map(int id, int category, int sceneId, int gameMode, CarLevel limitCar, int lockedStarNum)
    {
        return new MapArgs { id = id, category = category, sceneId = sceneId, gameMode = gameMode, limitCar = (int)limitCar, lockedStarNum = lockedStarNum };
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        PlayerManager pm = PlayerManager.Instance;
        ViewComponent.txtPlayerTickets.text = pm.Tickets.ToString();
        ViewComponent.txtPlayerCoins.text = pm.Coins.ToString();
        ViewComponent.txtPlayerStars.text = pm.Star.ToString();
        ViewComponent.txtPlayerNos.text = pm.Nos.ToString();
        ShowLevels();
    }

    private void ShowLevels()
    {
        int[] current = new int[4];
        int[] all = new int[4];
        foreach (MapArgs map in maps)
        {
            current[map.category] += PlayerManager.Instance.GetMapStar(map.id);
            // Each map adds 3 to its category's possible total, so with two maps per category
            // every total is 6.
            all[map.category] += 3;
        }
        ViewComponent.ShowSelectGameLevel(new SelectGameLevelArgs
        {
            amateurCurrentStar = current[0], amateurAllStar = all[0],
            urbanCurrentStar = current[1], urbanAllStar = all[1],
            clubCurrentStar = current[2], clubAllStar = all[2],
            professionCurrentStar = current[3], professionAllStar = all[3],
            mapListID = category
        });
    }

    /// <summary>
    /// A map is locked while the player has fewer stars than it needs, and playable when unlocked
    /// and the selected car's level is at least its limit.
    /// </summary>
    private static MapArgs Refresh(MapArgs map)
    {
        PlayerManager pm = PlayerManager.Instance;
        int time = pm.GetMapTime(map.id);
        map.star = pm.GetMapStar(map.id);
        // The player's stars over all maps count, not just this category's: map 4 needs 9 of them.
        map.locked = pm.Star < map.lockedStarNum;
        map.isPlay = !map.locked && (int)Car.cars[pm.SelectedCar].carLevel >= map.limitCar;
        // Time is in hundredths: 12345 gives 12345 / 6000 = 2 minutes, 123 % 60 = 3 seconds and 45
        // hundredths.
        map.bestMin = time / 6000;
        map.bestSecond = time / 100 % 60;
        map.bestMillisecond = time % 100;
        return map;
    }

    private void Select(MapArgs map)
    {
        mapId = map.id;
        ViewComponent.ShowSelectMap(Refresh(map));
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.SelectedLevel:
                category = (int)o;
                List<MapArgs> list = new List<MapArgs>();
                foreach (MapArgs map in maps)
                {
                    if (map.category == category)
                    {
                        // index is the map's place in this category's list, 0 or 1 with the
                        // current table.
                        map.index = list.Count;
                        list.Add(Refresh(map));
                    }
                }
                ViewComponent.ShowSelectGameMapList(list);
                // The category's first map starts selected; every category 0 to 3 has maps in the
                // table.
                Select(list[0]);
                break;
            case ViewEvent.SelectedMap:
                Select(maps[(int)o]);
                break;
            case ViewEvent.LoadScene:
                // PlayMap is saved through PlayerPrefs before the scene is replaced.
                PlayerManager.Instance.PlayMap = mapId;
                ViewComponent.Load.SetActive(true);
                // sceneName is indexed by sceneId, so categories reuse the same four scenes with
                // different modes and car limits.
                SceneManager.LoadScene(ViewComponent.sceneName[maps[mapId].sceneId]);
                break;
            case ViewEvent.Back:
                // o is a bool here: true leaves for the car screen, false only redraws the
                // category picker.
                if ((bool)o)
                {
                    HidePanel();
                    CarsViewPresenter.Instance.ShowPanel();
                }
                else
                {
                    ShowLevels();
                }
                break;
            case ViewEvent.OpenShop:
                GameManager.GetFreeCoint();
                break;
        }
    }
}
