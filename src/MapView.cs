/*
 * A map-selection screen with two sliding panels: a level-group panel that shows star totals per
 * mode, and a map-list panel filled with copies of the selectMap prefab. Awake caches the player
 * stat texts and attaches MapViewPresenter. Start records the rest positions that the slide
 * animations return to, so the Show methods rely on Start having run. Button clicks and clicks on
 * map entries become ViewEvent messages through OnSendMessage. mapId is shared by the btnMapN
 * cases, SetMapBG and btnNext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 地图视图
/// </summary>
public class MapView : ViewMono
{
    #region public props

    /// <summary>
    /// HandButton matches these names against the clicked object's name, so each must equal the
    /// GameObject's name in the scene.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnGetFree = "btnGetFree";//get
    public const string btnGetFreeCoins = "btnGetFreeCoins";//get
    public const string btnPlay = "btnPlay";
    public const string btnAmateur = "btnAmateur";
    public const string btnUnLockedAmateur = "btnUnLockedAmateur";
    public const string btnUrban = "btnUrban";
    public const string btnUnLockedUrban = "btnUnLockedUrban";
    public const string btnClub = "btnClub";
    public const string btnUnLockedClub = "btnUnLockedClub";
    public const string btnProfessional = "btnProfessional";
    public const string btnUnLockedProfe = "btnUnLockedProfe";
    public const string btnUnLockedClassic = "btnUnLockedClassic";
    /// <summary>
    /// Toggled opposite to this panel: hidden while the map screen is shown and shown again when it
    /// hides.
    /// </summary>
    public GameObject carContatiner;
    public GameObject Load;
    /// <summary>
    /// Parent of the instantiated map entries; ShowSelectGameMapList resizes its width to fit them.
    /// </summary>
    public RectTransform mapContainer;
    /// <summary>
    /// Prefab cloned once per map entry; its RectTransform width plus 10 sets the spacing between
    /// entries.
    /// </summary>
    public GameObject selectMap;

    /// <summary>
    /// Indexed by MapArgs.sceneId: sceneName in the list entries and sceneSprite in ShowSelectMap.
    /// </summary>
    public string[] sceneName;
    public Sprite[] sceneSprite;

    /// <summary>
    /// cardes is indexed by MapArgs.limitCar, and modedes and modename by MapArgs.gameMode, so each
    /// array must cover every id passed in.
    /// </summary>
    public string[] cardes;
    public string[] modedes;
    public string[] modename;

    /// <summary>
    /// text -- 票数
    /// </summary>
    [HideInInspector]
    public Text txtPlayerTickets;
    /// <summary>
    /// text -- 金币
    /// </summary>
    [HideInInspector]
    public Text txtPlayerCoins;
    /// <summary>
    /// text -- star
    /// </summary>
    [HideInInspector]
    public Text txtPlayerStars;
    /// <summary>
    /// text -- nos
    /// </summary>
    [HideInInspector]
    public Text txtPlayerNos;

    #endregion

    /// <summary>
    /// 选择关卡图片的transform
    /// </summary>
    private RectTransform imgSelectGameLevelRct;
    /// <summary>
    /// 选择关卡图片的初始位置
    /// </summary>
    private Vector3 imgSelectGameLevelPos;
    /// <summary>
    /// 选择地图图片的transform
    /// </summary>
    private RectTransform imgSelectGameMapRct;
    /// <summary>
    /// 选择地图图片的初始位置
    /// </summary>
    private Vector3 imgSelectGameMapPos;

    /// <summary>
    /// The play button slides from the marker imgBtnPlayFromPos to its own rest position each time
    /// a map is shown.
    /// </summary>
    private RectTransform BtnPlayRct;
    private Vector3 imgBtnPlayFromPos;
    private Vector3 imgBtnPlayToPos;
    /// <summary>
    /// Index of the selected map group, 0 to 3; set by the btnMapN buttons or SetMapBG and sent
    /// with btnNext.
    /// </summary>
    private int mapId;

    /// <summary>
    /// Keys used with TextDict and ImgDict; each must match the name the base view stores the
    /// element under.
    /// </summary>
    private string txtstarAmateur = "txtstarAmateur";
    private string txtUnLockedAmateur = "txtUnLockedAmateur";
    private string txtstarUrban= "txtstarUrban";
    private string txtUnLockedUrban = "txtUnLockedUrban";
    private string txtstarClub = "txtstarClub";
    private string txtUnLockedClub = "txtUnLockedClub";
    private string txtstarProfessional = "txtstarProfessional";
    private string txtUnLockedProfe = "txtUnLockedProfe";
    private string txtstarClassic = "txtstarClassic";
    private string txtUnLockedClassic = "txtUnLockedClassic";
    private string txtLimitCar = "txtLimitCar";
    private string txtBestTime = "txtBestTime";
    private string txtMapDes = "txtMapDes";
    private string imgSelectGameLevel = "imgSelectGameLevel";
    private string imgSelectGameMap = "imgSelectGameMap";
    private string imgMap = "imgMap";
    /// <summary>
    /// Entries are added in the order of the MapArgs list, so MapArgs.index in ShowSelectMap refers
    /// to a position in this list.
    /// </summary>
    private List<GameObject> mapList = new List<GameObject>();
    /// <summary>
    /// The text lookups run after base.Awake. The presenter is added last, after the text fields
    /// are cached.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        txtPlayerTickets = TextDict["txtPlayerTickets"];
        txtPlayerCoins = TextDict["txtPlayerCoins"];
        txtPlayerStars = TextDict["txtPlayerStars"];
        txtPlayerNos = TextDict["txtPlayerNos"];
        gameObject.AddComponent<MapViewPresenter>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        carContatiner.SetActive(false);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        carContatiner.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        // Captures the rest positions at Start; the Show methods use them as the start and end
        // points of their slides.
        imgSelectGameLevelRct = ImgDict[imgSelectGameLevel].GetComponent<RectTransform>();
        imgSelectGameLevelPos = imgSelectGameLevelRct.localPosition;

        BtnPlayRct = ButtonDict[btnPlay].GetComponent<RectTransform>();
        // The start point comes from a separate marker image; the end point is the button's own
        // rest position.
        imgBtnPlayFromPos = ImgDict["imgBtnPlayFromPos"].GetComponent<RectTransform>().localPosition;
        imgBtnPlayToPos = BtnPlayRct.localPosition;

        imgSelectGameMapRct = ImgDict[imgSelectGameMap].GetComponent<RectTransform>();
        imgSelectGameMapPos = imgSelectGameMapRct.localPosition;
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
            //play
            case btnPlay:
                OnSendMessage(ViewEvent.LoadScene);
                break;
            case btnBack:
                // The bool tells the receiver which panel was open: false while the map list is
                // active, true otherwise.
                if (ImgDict[imgSelectGameMap].gameObject.activeSelf)
                {
                    OnSendMessage(ViewEvent.Back,false);
                }
                else{
                    OnSendMessage(ViewEvent.Back, true);
                }
                break;
            case "btnGetCoins":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            case "btnGetTicket":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            // btnMap0 to btnMap3 only store the choice and move the highlight; btnNext sends the
            // stored mapId.
            case "btnMap0":
                mapId = 0;
                SetMapBG(mapId);
                break;
            case "btnMap1":
                mapId = 1;
                SetMapBG(mapId);
                break;
            case "btnMap2":
                mapId = 2;
                SetMapBG(mapId);
                break;
            case "btnMap3":
                mapId = 3;
                SetMapBG(mapId);
                break;
            case "btnNext":
                OnSendMessage(ViewEvent.SelectedLevel,mapId);
                break;
            case "btnGetNos":
                OnSendMessage(ViewEvent.OpenShop);
                break;
        }

        // Returns true for every button name, including names no case matches.
        return true;
    }

    /// <summary>
    /// 显示地图场景选择
    /// </summary>
    public void ShowSelectGameLevel(SelectGameLevelArgs sg)
    {
        //首先隐藏地图选择界面
        ImgDict[imgSelectGameMap].gameObject.SetActive(false);

        // 计算出起点和动画结束的位置
        Vector3 tempStartPos = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);

        //开始做ui动画
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, tempStartPos, imgSelectGameLevelPos, 0.3f, 0, false);

        //设置模式信息等


        TextDict[txtstarAmateur].text = sg.amateurCurrentStar + "/" + sg.amateurAllStar;
        // Each label reads current over total, for example 5 and 12 give "5/12".
        TextDict[txtstarUrban].text = sg.urbanCurrentStar + "/" + sg.urbanAllStar;
        TextDict[txtstarClub].text = sg.clubCurrentStar + "/" + sg.clubAllStar;
        TextDict[txtstarProfessional].text = sg.professionCurrentStar + "/" + sg.professionAllStar;

        //设置背景为这个值
        SetMapBG(sg.mapListID);
    }

    /// <summary>
    /// 显示地图场景选择
    /// </summary>
    public void ShowSelectGameMapList(List<MapArgs> args)
    {
        //清理地图列表
        for (int i = 0; i < mapList.Count; i++)
        {
            // The old entries are destroyed before rebuilding, so repeated calls don't stack
            // copies.
            Destroy(mapList[i]);
        }
        mapList.Clear();
        // 计算出起点和动画结束的位置
        Vector3 tempStartPos = new Vector3(imgSelectGameMapPos.x - Screen.width, imgSelectGameMapPos.y, imgSelectGameMapPos.z);
        Vector3 tempEndPos = new Vector3(imgSelectGameLevelPos.x + Screen.width, imgSelectGameLevelPos.y, imgSelectGameLevelPos.z);

        //开始做ui动画
        UIAnimation.Instance.TransfromPosition(imgSelectGameLevelRct, imgSelectGameLevelRct.localPosition, tempEndPos, 0.3f, 0, true);
        UIAnimation.Instance.TransfromPosition(imgSelectGameMapRct, tempStartPos, imgSelectGameMapPos, 0.3f, 0.1f, false);

        //隐藏关卡选择界面
        ImgDict[imgSelectGameLevel].gameObject.SetActive(false);

        //启用地图选择界面
        ImgDict[imgSelectGameMap].gameObject.SetActive(true);

        //获取prefab的宽
        float interval = selectMap.GetComponent<RectTransform>().sizeDelta.x + 10;
        //设置容器大小
        mapContainer.sizeDelta = new Vector2(args.Count * interval, mapContainer.sizeDelta.y);

        for (int i = 0; i < args.Count; i++)
        {
            //创建地图
            GameObject go = GameObject.Instantiate(selectMap);
            // Setting transform.parent keeps world scale, so localScale is reset to one right
            // after.
            go.transform.parent = mapContainer;
            go.transform.localScale = Vector3.one;
            // Entry i sits at x = i times (width + 10); with a width of 200, entry 3 is at 630.
            go.transform.localPosition = new Vector3(i * (go.GetComponent<RectTransform>().sizeDelta.x + 10), 0, 0);
            MapSelelct tmd = go.GetComponent<MapSelelct>();
            // The scene and mode names are looked up through sceneId and gameMode before being
            // passed to the entry.
            tmd.Init(args[i].id, sceneName[args[i].sceneId], modename[args[i].gameMode], args[i].star, args[i].lockedStarNum, args[i].locked);
            // An entry's click reaches MapClick, which sends SelectedMap with the entry's id.
            tmd.Click += MapClick;
            mapList.Add(go);
        }
        ImgDict[imgSelectGameLevel].gameObject.SetActive(false);
        ImgDict[imgSelectGameMap].gameObject.SetActive(true);
    }
    /// <summary>
    /// 显示已选择地图
    /// </summary>
    /// <param name="args"></param>
    public void ShowSelectMap(MapArgs args)
    {
        // args.index must be within the list built by the last ShowSelectGameMapList call; the
        // highlight copies that entry's world position.
        ImgDict["imgSelected"].transform.position = mapList[args.index].transform.position;

        ImgDict[imgMap].sprite = sceneSprite[args.sceneId];
        // The "00" format pads each part, so 1, 5 and 7 give "01:05:07". Values above 99 print
        // every digit.
        TextDict[txtBestTime].text = args.bestMin.ToString("00") + ":" + args.bestSecond.ToString("00") + ":" + args.bestMillisecond.ToString("00");
        TextDict[txtLimitCar].text = cardes[args.limitCar];
        TextDict[txtMapDes].text = modedes[args.gameMode];
        // btnPlay
        ButtonDict[btnPlay].interactable = args.isPlay;
        UIAnimation.Instance.TransfromPosition(BtnPlayRct, imgBtnPlayFromPos, imgBtnPlayToPos, 0.2f, 0f);
    }

    /// <summary>
    /// 地图点击
    /// </summary>
    /// <param name="id"></param>
    public void MapClick(int id)
    {
        OnSendMessage(ViewEvent.SelectedMap, id);
    }

    /// <summary>
    /// The id is turned into a button name, so it must match an existing btnMap button. It also
    /// becomes the new mapId.
    /// </summary>
    public void SetMapBG(int id)
    {
        mapId = id;
        ImgDict["imgMapbg"].transform.position = ButtonDict["btnMap" + id].transform.position;
    }
}
