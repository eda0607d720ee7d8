/*
 * Forwards the HUD's pause and nitro button clicks to its presenter as Pause and Nos events; Awake
 * adds GameViewPresenter only after the base class has collected the buttons.
 */
using UnityEngine;

/// <summary>
/// The race HUD.
/// </summary>
public class GameView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<GameViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnPause":
                OnSendMessage(ViewEvent.Pause);
                break;
            case "btnNos":
                OnSendMessage(ViewEvent.Nos);
                break;
        }
        return true;
    }
}
