/*
 * A main-menu panel that turns its buttons into ViewEvent messages and adds its presenter in Start
 * rather than Awake. While shown, a coroutine makes the txt label pulse between font sizes 25 and
 * 35. Hiding the panel stops the coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 菜单页面
/// </summary>
public class MenuView : ViewMono
{
    #region public props

    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnGetFree = "btnGetFree";
    public const string btnGame1 = "btnGame1";
    public const string txtTickets = "txtTickets";
    #endregion
    public Text txt;

    protected override void Awake()
    {
        base.Awake();
    }
    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<MenuViewPresenter>();

    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // The pulse is driven by Time.deltaTime, which is scaled by timeScale, so it is reset to 1
        // here.
        Time.timeScale = 1.0f;
        // Started by name so that StopCoroutine with the same string in HidePanel can stop it.
        StartCoroutine("TextAni");
    }

    public override void HidePanel()
    {
        base.HidePanel();
        StopCoroutine("TextAni");
    }
    /// <summary>
    /// 按钮处理
    /// </summary>
    /// <param name="btn"></param>
    /// <returns></returns>
    protected override bool HandButton(GameObject btn)
    {
        // The base handler gets the first chance; if it returns true, the switch below is skipped.
        if (base.HandButton(btn))
        {
            return true;
        }

        switch (btn.name)
        {
            //play
            case btnPlay:
                HidePanel();
                OnSendMessage(ViewEvent.Next);
                break;
            case btnMore:
                OnSendMessage(ViewEvent.MoreGame);
                break;
            case btnExit:
                OnSendMessage(ViewEvent.Exit);
                break;
            case btnGame1:
                OnSendMessage(ViewEvent.Game1);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2);
                break;
         
        }
        return true;
    }

    /// <summary>
    /// time climbs while the size is at 25 and falls once it reaches 35. Lerp clamps time / 0.5
    /// into 0 to 1, so one sweep takes about half a second. For example, time 0.25 gives size 30.
    /// </summary>
    private IEnumerator TextAni()
    {
        float time = 0;
        bool add = false;
        txt.fontSize = 25;
        while (true)
        {
            if (txt.fontSize == 25)
            {
                add = true;
            }
            else if (txt.fontSize == 35)
            {
                add = false;
            }
            if (add)
            {
                time += Time.deltaTime;
            }
            else
            {
                time -= Time.deltaTime;
            }
            txt.fontSize = (int)Mathf.Lerp(25, 35, time / 0.5f);
            // Yielding a plain value makes Unity resume the coroutine on the next frame.
            yield return 1.0f;
        }
    }
}
