/*
 * Runs the main menu: Start calls GameManager.GameStart and shows the menu rather than hiding it,
 * Next opens the car screen, MoreGame opens PopularizeViewPresenter's panel, Exit tells
 * GameManager before quitting, and other events go to the shared platform handler.
 */
using UnityEngine;

[RequireComponent(typeof(MenuView))]
public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{
    /// <summary>
    /// The scene opens on the menu.
    /// </summary>
    protected override void Start()
    {
        GameManager.GameStart();
        ShowPanel();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:
                CarsViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.MoreGame:
                PopularizeViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Exit:
                GameManager.ExitGame();
                Application.Quit();
                break;
            default:
                HandPlatform(ve);
                break;
        }
    }
}
