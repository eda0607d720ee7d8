/*
 * Drives the garage car screen. ShowPanel starts from the saved selected car, shows and paints it
 * and fills the info and player totals. Execute dispatches view events: browsing moves carId
 * around Car.cars, while buying, upgrading, signing and the bonus draw spend or credit
 * PlayerManager values and refresh the totals. carId and carObj are shared by all handlers, and
 * previewColor carries the colour from ChangeColor to ApplyColor.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CarsView))]
public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView>
{
    /// <summary>
    /// The car on show, and its object (the incoming one while a slide runs).
    /// </summary>
    private int carId;
    private GameObject carObj;
    /// <summary>
    /// The last ChangeColor colour. Before any ChangeColor it is the struct default (0, 0, 0, 0),
    /// which ApplyColor would save.
    /// </summary>
    private Color previewColor;

    public override void ShowPanel()
    {
        base.ShowPanel();
        // The screen always opens on the saved selection, not the car last browsed.
        carId = PlayerManager.Instance.SelectedCar;
        ViewComponent.ShowCar(carId);
        carObj = ViewComponent.CurrCarObj;
        Paint(carObj, PlayerManager.Instance.GetColor(carId));
        ViewComponent.UpdateInfo(Car.cars[carId]);
        UpdatePlayer();
    }

    /// <summary>
    /// Paints every renderer of a car.
    /// </summary>
    public static void Paint(GameObject car, Color color)
    {
        foreach (Renderer r in car.GetComponentsInChildren<Renderer>(true))
        {
            // Inactive renderers are painted too, so a hidden part keeps the car's colour when
            // shown.
            r.material.color = color;
        }
    }

    private void UpdatePlayer()
    {
        PlayerManager pm = PlayerManager.Instance;
        ViewComponent.UpdatePlayerCoinAndNos(pm.Coins, pm.Nos);
        ViewComponent.UpdatePlayerTickets(pm.Tickets);
        ViewComponent.UpdatePlayerStars(pm.Star);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        PlayerManager pm = PlayerManager.Instance;
        Car car = Car.cars[carId];
        switch (ve)
        {
            case ViewEvent.Back:
                HidePanel();
                MenuViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Next:
                // Only Next saves the browsed car as the selection. Browsing alone changes carId
                // but not PlayerManager.
                pm.SelectedCar = carId;
                HidePanel();
                MapViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.NextCar:
            case ViewEvent.PreCar:
                // Adding Length - 1 steps back one place without a negative remainder. With 4
                // cars, PreCar from 0 gives (0 + 3) % 4 = 3, and NextCar from 3 gives 0.
                carId = (carId + (ve == ViewEvent.NextCar ? 1 : Car.cars.Length - 1)) % Car.cars.Length;
                carObj = ViewComponent.ShowCar(carId, ve == ViewEvent.NextCar);
                Paint(carObj, pm.GetColor(carId));
                ViewComponent.UpdateInfo(Car.cars[carId]);
                break;
            case ViewEvent.BuyCar:
                BuyCar(car);
                break;
            case ViewEvent.Upgrade:
                int stat = (int)o;
                // o is the stat index 0 to 3. The cost is 100 × (level + 1), so level 2 pays 300
                // to reach level 3. At level 4 or when coins are short, nothing changes.
                if (car.IsMax(stat) || pm.Coins < car.UpCoins(stat))
                {
                    return;
                }
                pm.Coins -= car.UpCoins(stat);
                pm.SetLevel(carId, stat, car.Level(stat) + 1);
                ViewComponent.UpdateTextCarInfo(car);
                UpdatePlayer();
                break;
            case ViewEvent.ShowColor:
                ViewComponent.OnBtnShowColor();
                break;
            case ViewEvent.ChangeColor:
                previewColor = (Color)o;
                Paint(carObj, previewColor);
                break;
            case ViewEvent.ApplyColor:
                pm.SetColor(carId, previewColor);
                break;
            case ViewEvent.ColorRest:
                Paint(carObj, pm.GetColor(carId));
                break;
            case ViewEvent.ShowSign:
                // The sign is open when at least one whole day has passed. TimeSpan.Days
                // truncates, so 23 h 59 m counts as 0.
                ViewComponent.ShowSign(pm.SignCount, (DateTime.Now - pm.SignTime).Days >= 1, pm.SignTime);
                ViewComponent.StartUpdateSignTime();
                break;
            case ViewEvent.Sign:
                Sign((int)o);
                break;
            case ViewEvent.Bonus:
                if (pm.Tickets > 0)
                {
                    pm.Tickets--;
                    pm.Coins += ViewComponent.bonus.Draw();
                    UpdatePlayer();
                }
                break;
            case ViewEvent.FreeCoins:
            case ViewEvent.OpenShop:
                GameManager.GetFreeCoint();
                break;
            default:
                HandPlatform(ve);
                break;
        }
    }

    /// <summary>
    /// Pays in coins, or in nos when CoinsOrDia is false; short of money nothing changes.
    /// </summary>
    private void BuyCar(Car car)
    {
        PlayerManager pm = PlayerManager.Instance;
        // An unlocked car cannot be bought again. The test compares against coins or nos,
        // whichever the car's price uses.
        if (!car.Locked || (car.CoinsOrDia ? pm.Coins : pm.Nos) < car.price)
        {
            return;
        }
        if (car.CoinsOrDia)
        {
            pm.Coins -= car.price;
        }
        else
        {
            pm.Nos -= car.price;
        }
        pm.Unlock(car.id);
        ViewComponent.UpdateInfo(car);
        UpdatePlayer();
    }

    /// <summary>
    /// Only the next unclaimed day, and only a full day after the last claim: day i gives i + 1
    /// tickets.
    /// </summary>
    private void Sign(int day)
    {
        PlayerManager pm = PlayerManager.Instance;
        // Days are claimed in order. With SignCount 2, only day 2 is accepted; it adds 3 tickets
        // and raises SignCount to 3.
        if (day != pm.SignCount || (DateTime.Now - pm.SignTime).Days < 1)
        {
            return;
        }
        pm.Tickets += day + 1;
        pm.SignCount++;
        pm.SignTime = DateTime.Now;
        UpdatePlayer();
    }
}
