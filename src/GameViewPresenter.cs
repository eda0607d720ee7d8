/*
 * Handles HUD events: Pause hides the HUD and shows the pause panel, and Nos asks GameMgr to use
 * nitro. Start shows the HUD without calling the base Start, which would hide it.
 */
using UnityEngine;

[RequireComponent(typeof(GameView))]
public class GameViewPresenter : ViewPresenterMono<GameViewPresenter, GameView>
{
    /// <summary>
    /// The level opens on the HUD.
    /// </summary>
    protected override void Start()
    {
        ShowPanel();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Pause:
                HidePanel();
                PauseViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Nos:
                GameMgr.Instance.UseNitro();
                break;
        }
    }
}
