/*
 * Shows a promotion panel offering downloads of three other racing games. Its ShowPanel displays
 * the panel only the first three times it is called.
 */
using UnityEngine;

[RequireComponent(typeof(PopularizeView))]
public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    /// <summary>
    /// Counts every ShowPanel call, including the ones that are skipped.
    /// </summary>
    private int tgcount=0;
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game3:
                {
                    // The payload must be an int index. Only 0, 1 and 2 open a download, and other
                    // values do nothing.
                    OpenDownLoad((int)o);
                    break;
                }
            default:
                break;
        }

    }
    private void OpenDownLoad(int index)
    {
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.racing.extreme.speed.fast.dorberex");
                break;
            case 1:
                GameManager.OpenDownload("com.racing.highwar.duel.dorberex");
                break;
            case 2:
                GameManager.OpenDownload("com.speed.storm.wild.speed.dorberex");
                break;
            default:
                break;
        }
    }

    public override void ShowPanel()
    {
        tgcount++;
        // For example, on the fourth call the count reaches 4, and the method returns without
        // showing the panel.
        if (tgcount > 3)
            return;
        base.ShowPanel();
    }
}
