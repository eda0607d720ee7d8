/*
 * A race-result panel. Awake caches the rating popup image and adds OverViewPresenter, and Show
 * fills the star images and the time and coin texts from an OverArgs. Most buttons become
 * ViewEvent messages; btnClose only hides the rating popup.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 结束页面
/// </summary>
public class OverView : ViewMono
{

    #region public props

    /// <summary>
    /// 赞
    /// </summary>
    [HideInInspector]
    public Image imgRate;
    /// <summary>
    /// 星星
    /// </summary>
    public Image[] stars;

    #endregion

    /// <summary>
    /// 排行文本
    /// </summary>
    private string txtRank = "txtRank";
    /// <summary>
    /// 时间
    /// </summary>
    private string txtTime = "txtTime";
    /// <summary>
    /// 飞行时间
    /// </summary>
    private string txtFlyTime = "txtFlyTime";
    /// <summary>
    /// 飞行金币
    /// </summary>
    private string txtFlyCoins = "txtFlyCoins";
    /// <summary>
    /// 加速时间
    /// </summary>
    private string txtNitroTime = "txtNitroTime";
    /// <summary>
    /// 加速金币
    /// </summary>
    private string txtNitroCoins = "txtNitroCoins";
    /// <summary>
    /// 安全驾驶时间
    /// </summary>
    private string txtSafeTime = "txtSafeTime";
    /// <summary>
    /// 安全驾驶金币
    /// </summary>
    private string txtSafeCoins = "txtSafeCoins";
    /// <summary>
    /// 总计
    /// </summary>
    private string txtCoins = "txtCoins";

    protected override void Awake()
    {
        base.Awake();
        // Cached so btnClose can hide the popup without looking it up each time.
        imgRate = ImgDict["imgRate"];
        gameObject.AddComponent<OverViewPresenter>();
    }
    /// <summary>
    /// 按钮处理
    /// </summary>
    /// <param name="btn"></param>
    /// <returns></returns>
    protected override bool HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnRank":
                OnSendMessage(ViewEvent.Rank);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Achievement);
                break;
            case "btnRate":
                OnSendMessage(ViewEvent.Rate);
                break;
            case "btnShare":
                OnSendMessage(ViewEvent.Share);
                break;
            case "btnRestart":
                OnSendMessage(ViewEvent.Restart);
                break;
            case "btnNext":
                OnSendMessage(ViewEvent.Next);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2);
                break;
            case "btnClose":
                // Handled locally without sending an event.
                imgRate.gameObject.SetActive(false);
                break;
            // Sends the same Rate event as btnRate.
            case "btnRate2":
                OnSendMessage(ViewEvent.Rate);
                break;
        }
        // Returns true whatever the button's name.
        return true;
    }

    /// <summary>
    /// 显示结束界面
    /// </summary>
    /// <param name="oa"></param>
    public void Show(OverArgs oa)
    {
        // ShowPanel runs before the fields are filled.
        ShowPanel();
        string seq = ":";
        string minFormat = "00";

        // Only the first oa.star images are set to white; the rest keep their current color.
        // oa.star must not exceed stars.Length.
        for (int i = 0; i < oa.star; i++)
        {
            stars[i].color = Color.white;
        }

        TextDict[txtRank].text = oa.rank.ToString();
        // Minute, second and millisecond are padded to two digits, so 2, 7 and 45 give "02:07:45".
        TextDict[txtTime].text = oa.minute.ToString(minFormat) + seq + oa.second.ToString(minFormat) + seq + oa.millisecond.ToString(minFormat);
        // The time values use "00" padding, for example 4 becomes "04", while the coin values
        // print as they are.
        TextDict[txtFlyTime].text = oa.flyTime.ToString(minFormat);
        TextDict[txtFlyCoins].text = oa.flyCoins.ToString();
        TextDict[txtNitroTime].text = oa.NosTime.ToString(minFormat);
        TextDict[txtNitroCoins].text = oa.NosCoins.ToString();
        TextDict[txtSafeTime].text = oa.safeTime.ToString(minFormat);
        TextDict[txtSafeCoins].text = oa.safeCoins.ToString();
        TextDict[txtCoins].text = oa.allCoins.ToString();
    }
}
