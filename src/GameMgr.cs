/*
 * Runs one race. Awake spawns a copy of the selected car's prefab at the start point, turns off
 * its AI controller, paints it and fills the fuel from the car's current fuel value. Each Update
 * while the state is GAME adds the frame time to the race, nitro, fly and safe timers and records
 * computer cars near the finish. Reaching the finish calls Over, which builds the results, credits
 * coins, keeps the best stars and time, and hands them to the over view.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameState
{
    GAME, PAUSE, OVER
}

/// <summary>
/// Runs a race: spawns the selected car at the start point, counts race, fuel, nitro, fly and
/// safe time, and ends the race at the finish point or when the fuel runs out.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;
    public Transform startPoint;
    public Transform finishPoint;
    [HideInInspector]
    public RCC_CarControllerV3 playerCarControll;
    [HideInInspector]
    public GameState GameState;
    [HideInInspector]
    public float fuel;

    private float raceTime;
    private float nitro;
    private float nitroTime;
    private float flyTime;
    private float safeTime;
    /// <summary>
    /// Each computer car is added once. Only the count is used, as the rank offset.
    /// </summary>
    private List<RCC_AICarController> arrived = new List<RCC_AICarController>();

    void Awake()
    {
        Instance = this;
        int id = PlayerManager.Instance.SelectedCar;
        GameObject car = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        car.transform.position = startPoint.position;
        car.transform.rotation = startPoint.rotation;
        // With its AI controller off, the player's copy fails the ai.enabled test in Update and is
        // never counted as a computer car.
        car.GetComponent<RCC_AICarController>().enabled = false;
        CarsViewPresenter.Paint(car, PlayerManager.Instance.GetColor(id));
        playerCarControll = car.GetComponent<RCC_CarControllerV3>();
        // Fuel drops by one per second of frame time, so it is seconds of driving. Rookie has 10
        // at level 0 and 14 at level 4.
        fuel = Car.cars[id].CurrentFuel;
    }

    void Start()
    {
        GameManager.LoadGame();
        GameState = GameState.GAME;
    }

    public void GamePause(bool run)
    {
        if (run)
        {
            Time.timeScale = 1;
            GameState = GameState.GAME;
        }
        else
        {
            // Pausing leaves GameState as GAME. With timeScale 0, Unity's deltaTime is 0, so the
            // timers stop.
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// One nos gives 3 seconds of nitro.
    /// </summary>
    public void UseNitro()
    {
        if (PlayerManager.Instance.Nos > 0)
        {
            PlayerManager.Instance.Nos--;
            // A new nos resets nitro to 3 seconds rather than adding to what is left.
            nitro = 3;
        }
    }

    void Update()
    {
        if (GameState != GameState.GAME)
        {
            return;
        }
        float dt = Time.deltaTime;
        Vector3 pos = playerCarControll.transform.position;
        raceTime += dt;
        fuel -= dt;
        if (nitro > 0)
        {
            nitro -= dt;
            nitroTime += dt;
        }
        // The car counts as flying when more than 1 unit above the start height. Every other frame
        // counts as safe, so flyTime + safeTime equals raceTime.
        if (pos.y > startPoint.position.y + 1)
        {
            flyTime += dt;
        }
        else
        {
            safeTime += dt;
        }
        foreach (RCC_AICarController ai in FindObjectsOfType<RCC_AICarController>())
        {
            if (ai.enabled && !arrived.Contains(ai) && Vector3.Distance(ai.transform.position, finishPoint.position) < 5)
            {
                arrived.Add(ai);
            }
        }
        // The finish is checked before fuel, so reaching it on the frame the fuel runs out still
        // ends the race in Over.
        if (Vector3.Distance(pos, finishPoint.position) < 5)
        {
            Over();
        }
        else if (fuel <= 0)
        {
            GameViewPresenter.Instance.HidePanel();
            PauseViewPresenter.Instance.ShowPanel();
            PauseViewPresenter.Instance.GetComponent<PauseView>().ShowRestart();
        }
    }

    /// <summary>
    /// Rank is one more than the computer cars already in; stars 3, 2, 1 for the first three.
    /// Fly, nitro and safe driving pay 20, 10 and 5 coins a whole second.
    /// </summary>
    private void Over()
    {
        GameState = GameState.OVER;
        PlayerManager pm = PlayerManager.Instance;
        // time is in hundredths of a second. A raceTime of 75.236 gives 7523: minute 1, second 15,
        // millisecond field 23.
        int time = (int)(raceTime * 100);
        OverArgs oa = new OverArgs();
        oa.rank = arrived.Count + 1;
        // Rank 1 gets 3 stars, rank 2 gets 2, rank 3 gets 1, and rank 4 or worse gets 0.
        oa.star = oa.rank <= 3 ? 4 - oa.rank : 0;
        oa.minute = time / 6000;
        oa.second = time / 100 % 60;
        oa.millisecond = time % 100;
        oa.flyTime = (int)flyTime;
        // Seconds are truncated before paying, so 2.9 s of flying counts as 2 and pays 40 coins.
        oa.flyCoins = oa.flyTime * 20;
        oa.NosTime = (int)nitroTime;
        oa.NosCoins = oa.NosTime * 10;
        oa.safeTime = (int)safeTime;
        oa.safeCoins = oa.safeTime * 5;
        oa.allCoins = oa.flyCoins + oa.NosCoins + oa.safeCoins;
        pm.Coins += oa.allCoins;
        if (oa.star > pm.GetMapStar(pm.PlayMap))
        {
            pm.SetMapStar(pm.PlayMap, oa.star);
        }
        // A stored time of 0 means no record yet. Otherwise only a faster time replaces it.
        if (pm.GetMapTime(pm.PlayMap) == 0 || time < pm.GetMapTime(pm.PlayMap))
        {
            pm.SetMapTime(pm.PlayMap, time);
        }
        GameManager.GameOver();
        GameViewPresenter.Instance.HidePanel();
        OverViewPresenter.Instance.Show(oa);
    }
}
