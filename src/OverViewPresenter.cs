/*
 * Passes a race's results to the results view and handles its buttons: Restart reloads the active
 * scene, Next calls GameManager.ExitMenu and loads the Garage scene, and other events go to the
 * shared platform handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(OverView))]
public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    public void Show(OverArgs oa)
    {
        ViewComponent.Show(oa);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Restart:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ViewEvent.Next:
                GameManager.ExitMenu();
                SceneManager.LoadScene("Garage");
                break;
            default:
                HandPlatform(ve);
                break;
        }
    }
}
