/*
 * A pause panel with a settings sub-panel. Buttons and the two dropdowns are turned into ViewEvent
 * messages, and the presenter calls the Update, Show and CameraControllPos methods to reflect the
 * state. Camera and control choices share the numbering 0 to 2 across the buttons, the dropdowns
 * and CameraControllPos. The music and sound slider values are sent only when the settings panel
 * is closed.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 暂停页面
/// </summary>
public class PauseView : ViewMono
{
    #region public props

    public GameObject Load;
    public Dropdown dropCamera;
    public Dropdown dropControl;
    public Slider musicSlider;
    public Slider soundSlider;

    /// <summary>
    /// 当前摄像头image
    /// </summary>
    [HideInInspector]
    public Image imgCurrentCamera;
    /// <summary>
    /// 当前操作image
    /// </summary>
    [HideInInspector]
    public Image imgCurrentControll;

    #endregion

    protected override void Awake()
    {
        base.Awake();
        //增加下拉列表事件
        Dropdown.DropdownEvent dc = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = dc;
        dc.AddListener(DropCameraChange);
        Dropdown.DropdownEvent dv = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = dv;
        dv.AddListener(DropControlChange);

        imgCurrentCamera = ImgDict["imgCurrentCamera"];
        imgCurrentControll = ImgDict["imgCurrentControll"];

        gameObject.AddComponent<PauseViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        // The base handler gets the first chance; if it returns true, the switch below is skipped.
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            //继续游戏
            case "btnResume":
                OnSendMessage(ViewEvent.Resume);
                break;
            //开始菜单
            case "btnMenu":
                // Both Menu and Restart send LoadScene: true for the menu, false for a restart.
                OnSendMessage(ViewEvent.LoadScene, true);
                break;
            //设置
            case "btnShowSet":
                OnSendMessage(ViewEvent.Set);
                break;
            //重新开始
            case "btnRestart":
                OnSendMessage(ViewEvent.LoadScene, false);
                break;
            //声音
            case "btnSound":
                OnSendMessage(ViewEvent.Sound);
                break;
            //设置--返回
            case "btnCloseSet":
                BtnCloseSet();
                break;
            //game1
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1);
                break;
            //game2 
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Achievement);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank);
                break;
            //模糊
            case "btnBlur":
                OnSendMessage(ViewEvent.Blur);
                break;
            //摄像头切换
            case "btnCameraTop":
                // Camera numbering: 0 is top, 1 is hood and 2 is back. The same numbering is used
                // by dropCamera and CameraControllPos.
                OnSendMessage(ViewEvent.CameraChange, 0);
                break;
            case "btnCameraHood":
                OnSendMessage(ViewEvent.CameraChange, 1);
                break;
            case "btnCameraBack":
                OnSendMessage(ViewEvent.CameraChange, 2);
                break;
            //控制切换
            case "btnGravity":
                // Control numbering: 0 is gravity, 1 is arrow and 2 is wheel. The same numbering
                // is used by dropControl and CameraControllPos.
                OnSendMessage(ViewEvent.ControlChange, 0);
                break;
            case "btnArrow":
                OnSendMessage(ViewEvent.ControlChange, 1);
                break;
            case "btnWheel":
                OnSendMessage(ViewEvent.ControlChange, 2);
                break;
        }
        return true;
    }

    /// <summary>
    /// The dropdown index is forwarded as it is, so the option order must match the button
    /// numbering.
    /// </summary>
    public void DropControlChange(int i)
    {
        OnSendMessage(ViewEvent.ControlChange, i);
    }
    public void DropCameraChange(int i)
    {
        OnSendMessage(ViewEvent.CameraChange, i);
    }

    /// <summary>
    /// The string overload sets the label, and the bool overload shows or hides the icon.
    /// </summary>
    public void UpdateSound(string str)
    {
        TextDict["txtSound"].text = str;
    }
    public void UpdateSound(bool b)
    {
        ImgDict["imgSound"].gameObject.SetActive(b);
    }
    public void UpdateBulr(string str)
    {
        TextDict["txtBlur"].text = str;
    }
    public void UpdateBulr(bool b)
    {
        ImgDict["imgBlur"].gameObject.SetActive(b); 
    }
    public void ShowRestart()
    {
        ImgDict["imgRestart"].gameObject.SetActive(true);
    }

    /// <summary>
    /// Swaps the pause panel for the settings panel and loads the current volumes into the sliders.
    /// </summary>
    public void ShowSet(float mv, float sv)
    {
        ImgDict["imgSet"].gameObject.SetActive(true);
        ImgDict["imgPause"].gameObject.SetActive(false);
        musicSlider.value = mv;
        soundSlider.value = sv;
    }

    public void CameraControllPos(int cameraIndex, int controllIndex)
    {
        // Assigning a different value raises onValueChanged, which sends CameraChange and
        // ControlChange again through the dropdown handlers.
        dropCamera.value = cameraIndex;
        dropControl.value = controllIndex;
        // An index outside 0 to 2 leaves the marker where it was.
        switch (controllIndex)
        {
            case 0:
                imgCurrentControll.transform.position = ButtonDict["btnGravity"].transform.position;
                break;
            case 1:
                imgCurrentControll.transform.position = ButtonDict["btnArrow"].transform.position;
                break;
            case 2:
                imgCurrentControll.transform.position = ButtonDict["btnWheel"].transform.position;
                break;
        }
        switch (cameraIndex)
        {
            case 0:
                imgCurrentCamera.transform.position = ButtonDict["btnCameraTop"].transform.position;
                break;
            case 1:
                imgCurrentCamera.transform.position = ButtonDict["btnCameraHood"].transform.position;
                break;
            case 2:
                imgCurrentCamera.transform.position = ButtonDict["btnCameraBack"].transform.position;
                break;
        }
    }

    /// <summary>
    /// The slider values are sent only here, not while they are being dragged.
    /// </summary>
    public void BtnCloseSet()
    {
        ImgDict["imgSet"].gameObject.SetActive(false);
        ImgDict["imgPause"].gameObject.SetActive(true);
        OnSendMessage(ViewEvent.MusicVolueChange, musicSlider.value);
        OnSendMessage(ViewEvent.SoundVolueChange, soundSlider.value);
    }

}
