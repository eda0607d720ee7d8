using UnityEngine;

/// <summary>
/// Base of every presenter: T is the presenter, V the view whose events it handles.
/// </summary>
public abstract class ViewPresenterMono<T, V> : MonoBehaviour where T : ViewPresenterMono<T, V> where V : ViewMono
{
    public static T Instance;
    protected V ViewComponent;

    protected virtual void Awake()
    {
        Instance = (T)this;
        ViewComponent = GetComponent<V>();
        ViewComponent.MessageEvent += Execute;
    }

    /// <summary>
    /// Every panel starts hidden; the view is hidden directly, without the presenter's HidePanel.
    /// </summary>
    protected virtual void Start()
    {
        ViewComponent.HidePanel();
    }

    protected abstract void Execute(ViewEvent ve, object o);

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }

    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }

    /// <summary>
    /// The store, rating, sharing and ranking buttons that several views share; false for any other event.
    /// </summary>
    protected static bool HandPlatform(ViewEvent ve)
    {
        switch (ve)
        {
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.extreme.speed.fast.dorberex");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.highwar.duel.dorberex");
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.Star, 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.Star);
                break;
            default:
                return false;
        }
        return true;
    }
}
