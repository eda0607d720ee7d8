/*
 * Runs the car garage screen. Button clicks become ViewEvent messages sent through OnSendMessage,
 * and public methods refresh labels, gauges and panels from Car and player values. Start records
 * the home positions of several UI rects, so later slide animations can start from an offset and
 * end at those positions. The chosen car is a live instance under CarPos; a swap runs two
 * coroutines that slide the old car out toward Pos1 or Pos2 and the new one in, and moveOK blocks
 * further swaps until it ends. A daily sign-in panel shares the now/h/m/s/dayNum fields between
 * CalculateTime, which sets a countdown, and the UpdateSignTime coroutine, which ticks it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class CarsView : ViewMono
{
    public Bonus bonus;

    /// <summary>
    /// These button names are matched against the clicked GameObject's name in HandButton, and
    /// several also serve as keys into ButtonDict.
    /// </summary>
    public const string btnNextCar = "btnNextCar";
    public const string btnPreCar = "btnPreCar";
    public const string btnBuyCar = "btnBuyCar";
    public const string btnColorClose = "btnColorClose";

    public const string btnUpSpeed = "btnUpSpeed";
    public const string btnUpBrake = "btnUpBrake";
    public const string btnUpFuel = "btnUpFuel";
    public const string btnUpAcc = "btnUpAcc";

    public const string btnColor = "btnColor";
    public const string btnUp = "btnUp";

    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnTG = "btnTG";
    public const string btnBonus = "btnBonus";
    public const string btnBonusStart = "btnBonusStart";

    public const string btnApplyColor = "btnApplyColor";
    public const string btnRate = "btnRate";


    /// <summary>
    /// Stage anchor for the displayed car; its GameObject is hidden while the sign-in or bonus
    /// panels are open.
    /// </summary>
    [SerializeField]
    private Transform CarPos;

    /// <summary>
    /// The car instance currently shown. During a swap it still holds the outgoing car until the
    /// incoming car's coroutine finishes and reassigns it.
    /// </summary>
    [HideInInspector]
    public GameObject CurrCarObj;

    /// <summary>
    /// Badge sprites indexed by the car's level value cast to int, so the array needs one entry per
    /// level the cars can have.
    /// </summary>
    public Sprite[] carLevel;

    /// <summary>
    /// Currency icons that all switch together between the coin and dia sprites in UpdateInfo.
    /// </summary>
    public Image[] ConisOrDia;
    public Sprite coin;
    public Sprite dia;

    /// <summary>
    /// objLock is shown for locked cars and objUnLocked for owned ones; the Lock setter keeps
    /// exactly one of them active.
    /// </summary>
    [SerializeField]
    private RectTransform objLock;
    [SerializeField]
    private RectTransform objUnLocked;
    private Vector3 objUnLockedPos;

    /// <summary>
    /// Off-stage anchors for swaps: a car moving to the next one enters from Pos2 while the old car
    /// leaves toward Pos1, and the reverse for the previous car.
    /// </summary>
    [SerializeField]
    Transform Pos1;
    [SerializeField]
    Transform Pos2;

    /// <summary>
    /// Each cached position pair below is a rect plus the home localPosition read in Start, which
    /// the animations return it to.
    /// </summary>
    Vector3 btnBuyCarPos;
    RectTransform btnBuyCarRct;

    Vector3 imgUpPos;
    RectTransform imgUpRct;

    [HideInInspector]
    public RectTransform imgCarInfoRct;
    [HideInInspector]
    public Vector3 imgCarInfoToUpPos;
    [HideInInspector]
    public Vector3 imgCarInfoPos;

    RectTransform btnNextRct;
    Vector3 btnNextPos;

    RectTransform imgLevelRct;
    Vector3 imgLevelPos;

    RectTransform txtCarNameRct;
    Vector3 txtCarNamePos;

    /// <summary>
    /// Countdown state shared by CalculateTime and UpdateSignTime: h, m and s hold the time left,
    /// and dayNum is the sign-in slot being counted toward.
    /// </summary>
    private DateTime now;
    private int h, m, s;
    private int dayNum;

    /// <summary>
    /// Keys into TextDict and ImgDict; each must match an entry there or the lookups fail.
    /// </summary>
    string txtPlayerCoins = "txtPlayerCoins";
    string txtPlayerTickets = "txtPlayerTickets";
    string txtPlayerNos = "txtPlayerNos";
    string txtTickets = "txtTickets";

    string txtCarCoin = "txtCarCoin";

    string txtCarName = "txtCarName";
    string txtMaxSpeed = "txtMaxSpeed";

    string txtPlayerStars = "txtPlayerStars";

    string txtAcc = "txtAcc";
    string txtBrake = "txtBrake";
    string txtMaxFuel = "txtMaxFuel";

    string txtLevel = "txtLevel";

    string txtAccUpCoins = "txtAccUpCoins";
    string txtLevelAcc = "txtLevelAcc";
    string txtCurrentAcc = "txtCurrentAcc";
    string txtNextAcc = "txtNextAcc";

    string txtLevelFuel = "txtLevelFuel";
    string txtNextFuel = "txtNextFuel";
    string txtCurrentFuel = "txtCurrentFuel";
    string txtFuelUpCoins = "txtFuelUpCoins";

    string txtLevelBrake = "txtLevelBrake";
    string txtCurrentBrake = "txtCurrentBrake";
    string txtNextBrake = "txtNextBrake";
    string txtBrakeUpCoins = "txtBrakeUpCoins";

    string txtCurrentSpeed = "txtCurrentSpeed";
    string txtNextSpeed = "txtNextSpeed";
    string txtLevelSpeed = "txtLevelSpeed";
    string txtSpeedUpCoins = "txtSpeedUpCoins";

    string imgSpeed = "imgSpeed";
    string imgBrake = "imgBrake";
    string imgFuel = "imgFuel";
    string imgAcc = "imgAcc";
    string imgBonus = "imgBonus";

    string Max = "Max";

    string imgUp = "imgUp";
    string imgCarInfo = "imgCarInfo";
    string imgColor = "imgColor";

    string imgLevel = "imgLevel";

    /// <summary>
    /// False while a car swap animation is running, so next/previous clicks are ignored until the
    /// incoming car has settled.
    /// </summary>
    bool moveOK = true;

    protected override void Awake()
    {
        base.Awake();
        // The presenter component is added at Awake, so it is attached before Start and before any
        // click is handled.
        this.gameObject.AddComponent<CarsViewPresenter>();
    }

    void Start()
    {
        // Each home position is read once here. Lock, UpdateInfo, ShowPanel and OnBtnShowUp rely
        // on these cached rects, so they need Start to have run first.
        imgUpRct = ImgDict[imgUp].GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;

        btnBuyCarRct = ButtonDict[btnBuyCar].GetComponent<RectTransform>();
        btnBuyCarPos = btnBuyCarRct.localPosition;

        imgCarInfoRct = ImgDict[imgCarInfo].GetComponent<RectTransform>();
        imgCarInfoToUpPos = ImgDict["imgCarInfoToPos"].GetComponent<RectTransform>().localPosition;
        imgCarInfoPos = imgCarInfoRct.localPosition;

        imgLevelRct = ImgDict[imgLevel].GetComponent<RectTransform>();
        imgLevelPos = imgLevelRct.localPosition;

        txtCarNameRct = TextDict[txtCarName].GetComponent<RectTransform>();
        txtCarNamePos = txtCarNameRct.localPosition;

        btnNextRct = ButtonDict["btnNext"].GetComponent<RectTransform>();
        btnNextPos = btnNextRct.localPosition;

        objUnLockedPos = objUnLocked.localPosition;
    }

    public bool Lock
    {
        // Write-only. btnNext is always made visible but can be clicked only when the car is
        // unlocked.
        set
        {
            ButtonDict["btnNext"].gameObject.SetActive(true);
            ButtonDict["btnNext"].interactable = !value;
            if (value == true)
            {
                // The buy button is placed 200 units below its home position and slides back up
                // over 0.3 seconds each time a locked car is shown.
                btnBuyCarRct.localPosition = new Vector3(btnBuyCarPos.x, btnBuyCarPos.y - 200, btnBuyCarPos.z);

                UIAnimation.Instance.TransfromPosition(btnBuyCarRct, btnBuyCarRct.localPosition, btnBuyCarPos, 0.3f);

                objLock.gameObject.SetActive(true);
                objUnLocked.gameObject.SetActive(false);
            }
            else
            {
                objUnLocked.gameObject.SetActive(true);
                objLock.gameObject.SetActive(false);
            }
        }
    }

    protected override bool HandButton(GameObject btn)
    {
        // The base handler gets the first chance; if it consumes the click, nothing here runs.
        if (base.HandButton(btn))
            return true;
        switch (btn.name)
        {
            case "btnBack":
                // Back closes the topmost overlay in a fixed order (bonus, colour, upgrade) and
                // sends ViewEvent.Back only when none of them is open.
                if (ImgDict[imgBonus].gameObject.activeSelf)
                {
                    ImgDict[imgBonus].gameObject.SetActive(false);
                    CarPos.gameObject.SetActive(true);
                    ButtonDict["btnNext"].gameObject.SetActive(true);
                }
                else
                    if (ImgDict[imgColor].gameObject.activeSelf)
                {
                    // ColorRest is sent before closing. OnBtnShowColor then toggles the
                    // still-active colour panel off and shows btnNext again.
                    OnSendMessage(ViewEvent.ColorRest);
                    OnBtnShowColor();
                    ImgDict[imgCarInfo].gameObject.SetActive(true);
                    objUnLocked.gameObject.SetActive(true);
                    ButtonDict["btnNext"].gameObject.SetActive(true);
                }
                else
                    if (ImgDict[imgUp].gameObject.activeSelf)
                {
                    objUnLocked.gameObject.SetActive(true);
                    ButtonDict["btnNext"].gameObject.SetActive(true);

                    ImgDict[imgUp].gameObject.SetActive(false);
                    ButtonDict[btnPreCar].gameObject.SetActive(true);
                    ButtonDict[btnNextCar].gameObject.SetActive(true);



                    // Moves the info panel from wherever it is back to its home position, undoing
                    // the shift OnBtnShowUp made.
                    UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoRct.localPosition, imgCarInfoPos, 0.2f);
                }
                else
                {
                    OnSendMessage(ViewEvent.Back);
                }
                break;
            case "btnNext":
                OnSendMessage(ViewEvent.Next);
                break;
            case btnNextCar:
                // Clicks made during a running swap are dropped rather than queued.
                if (moveOK)
                    OnSendMessage(ViewEvent.NextCar);

                break;
            case btnPreCar:
                if (moveOK)
                    OnSendMessage(ViewEvent.PreCar);
                break;
            case btnBuyCar:
                OnSendMessage(ViewEvent.BuyCar);
                break;
            case "btnGetFreeCoins":
                OnSendMessage(ViewEvent.FreeCoins);
                break;
            case "btnGetCoins":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            case "btnGetTicket":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            case "btnGetTickets":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            case "btnGetNos":
                OnSendMessage(ViewEvent.OpenShop);
                break;
            case btnUpSpeed:

                // The upgrade index sent with each stat button is 0 for speed, 1 for brake, 2 for
                // fuel and 3 for acceleration.
                OnSendMessage(ViewEvent.Upgrade, 0);
                break;
            case btnUpBrake:
                OnSendMessage(ViewEvent.Upgrade, 1);
                break;
            case btnUpFuel:
                OnSendMessage(ViewEvent.Upgrade, 2);
                break;
            case btnUpAcc:
                OnSendMessage(ViewEvent.Upgrade, 3);
                break;
            case btnColor:
                ImgDict[imgCarInfo].gameObject.SetActive(false);
                objUnLocked.gameObject.SetActive(false);
                // Apply stays disabled until a swatch has been picked in this session of the
                // colour panel.
                ButtonDict[btnApplyColor].interactable = false;
                OnSendMessage(ViewEvent.ShowColor);
                break;
            case btnUp:
                OnBtnShowUp();
                break;
            case "btnColor1":
                ButtonDict[btnApplyColor].interactable = true;
                // Each swatch sends its own Image colour, so the palette is defined by the colours
                // set on the swatch buttons.
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor1"].GetComponent<Image>().color);
                break;
            case "btnColor2":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor2"].GetComponent<Image>().color);
                break;
            case "btnColor3":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor3"].GetComponent<Image>().color);
                break;
            case "btnColor4":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor4"].GetComponent<Image>().color);
                break;
            case "btnColor5":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor5"].GetComponent<Image>().color);
                break;
            case "btnColor6":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor6"].GetComponent<Image>().color);
                break;
            case "btnColor7":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor7"].GetComponent<Image>().color);
                break;
            case "btnColor8":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor8"].GetComponent<Image>().color);
                break;
            case "btnColor9":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor9"].GetComponent<Image>().color);
                break;
            case "btnColor10":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor10"].GetComponent<Image>().color);
                break;
            case "btnColor11":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor11"].GetComponent<Image>().color);
                break;
            case "btnColor12":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor12"].GetComponent<Image>().color);
                break;
            case "btnColor13":
                ButtonDict[btnApplyColor].interactable = true;
                OnSendMessage(ViewEvent.ChangeColor, ButtonDict["btnColor13"].GetComponent<Image>().color);
                break;
            case btnApplyColor:
                OnSendMessage(ViewEvent.ApplyColor);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Achievement);
                break;
            case btnSet:
                OnSendMessage(ViewEvent.Set);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2);
                break;
            case "btnShowSign":
                OnSendMessage(ViewEvent.ShowSign);
                break;
            case "btnSign0":
                // Slot 0 sends the Sign message before closing the panel, while the other slots
                // close the panel first and then send it. Closing also stops the countdown
                // coroutine.
                OnSendMessage(ViewEvent.Sign, 0);
                OnBtnSign();
                break;
            case "btnSign1":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 1);
                break;
            case "btnSign2":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 2);
                break;
            case "btnSign3":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 3);
                break;
            case "btnSign4":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 4);
                break;
            case "btnSign5":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 5);
                break;
            case "btnSign6":
                OnBtnSign();
                OnSendMessage(ViewEvent.Sign, 6);
                break;
            case "btnSignClose":
                OnBtnSign();
                break;
            case btnBonus:
                ShowBonus(true);
                break;
            case "btnBonusBack":
                ShowBonus(false);
                break;
            case btnBonusStart:
                OnSendMessage(ViewEvent.Bonus);
                break;
        }
        // Returns true for every name, including names not listed above, so all clicks reaching
        // this point count as handled.
        return true;
    }

    public void UpdatePlayerCoinAndNos(int coin, int nos)
    {
        // Both values are written as plain integers with no formatting.
        TextDict[txtPlayerCoins].text = coin.ToString();
        TextDict[txtPlayerNos].text = nos.ToString();
    }

    public void UpdatePlayerTickets(int tickets)
    {
        TextDict[txtPlayerTickets].text = tickets.ToString();
        // The same ticket count is written to two labels, one in the header and one on another
        // panel.
        TextDict[txtTickets].text = tickets.ToString();
    }

    public void UpdatePlayerStars(int star)
    {
        TextDict[txtPlayerStars].text = star.ToString();
    }

    public void ShowCar(int id)
    {
        // The previous instance is destroyed first, so only one car sits under CarPos after this
        // call.
        DestroyCar();
        GameObject car = GameObject.Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // Both driving controllers are turned off and the body made kinematic, so the display car
        // neither drives nor falls under physics.
        car.GetComponent<RCC_CarControllerV3>().enabled = false;
        car.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = car;
        Rigidbody cc = CurrCarObj.GetComponent<Rigidbody>();
        cc.isKinematic = true;
        // Passing false for worldPositionStays parents the car in CarPos's local space; scale one
        // and position zero then center it on the anchor.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    public GameObject ShowCar(int id, bool NextCar)
    {
        // Cleared here and set back only by the incoming car's coroutine. The new car is returned
        // right away, before the slide ends.
        moveOK = false;
        GameObject car = GameObject.Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        car.GetComponent<RCC_AICarController>().enabled = false;
        car.GetComponent<RCC_CarControllerV3>().enabled = false;
        Rigidbody rc = car.GetComponent<Rigidbody>();
        rc.isKinematic = true;
        if (NextCar)
        {
            car.transform.position = Pos2.position;
            car.transform.rotation = Pos2.rotation;
            car.transform.parent = Pos2;
            car.transform.localScale = Vector3.one;

            // The outgoing car moves from CarPos to Pos1 and is destroyed at the end, while the
            // new car moves from Pos2 to CarPos and is then adopted as CurrCarObj. Both use 0.3
            // seconds.
            StartCoroutine(TransfromPos(CurrCarObj.transform, CarPos.position, Pos1.position, 0.3f, true, false));
            StartCoroutine(TransfromPos(car.transform, Pos2.position, CarPos.position, 0.3f, false, true));
        }
        else
        {
            car.transform.position = Pos1.position;
            car.transform.rotation = Pos1.rotation;
            car.transform.parent = Pos1;
            car.transform.localScale = Vector3.one;

            StartCoroutine(TransfromPos(CurrCarObj.transform, CarPos.position, Pos2.position, 0.3f, true, false));
            StartCoroutine(TransfromPos(car.transform, Pos1.position, CarPos.position, 0.3f, false, true));
        }
        return car;
    }

    /// <summary>
    /// Moves obj in world space from 'from' to 'to' over 'time' seconds. Because Vector3.Lerp
    /// clamps t to 1, the last frame lands exactly on 'to' even if the timer passes 'time'.
    /// </summary>
    IEnumerator TransfromPos(Transform obj, Vector3 from, Vector3 to, float time, bool hide, bool setParent)
    {
        float timer = 0;
        while (timer < time)
        {
            // Yielding a plain value resumes on the next frame, so the move advances once per
            // frame by Time.deltaTime.
            yield return 1f;
            timer += Time.deltaTime;
            obj.position = Vector3.Lerp(from, to, timer / time);
        }
        if (hide == true)
        {
            // Destroys whatever CurrCarObj refers to at this moment, not obj. This relies on the
            // outgoing car's coroutine finishing before the incoming one reassigns CurrCarObj.
            GameObject.Destroy(CurrCarObj);
        }
        if (setParent == true)
        {
            CurrCarObj = obj.gameObject;
            // Assigning parent this way keeps the world position, so the car stays where the lerp
            // left it, on the CarPos position.
            CurrCarObj.transform.parent = CarPos;
            moveOK = true;
        }
    }

    public void ActiveDown()
    {
        // The activeSelf checks skip SetActive when the stage is already in the wanted state.
        if (CarPos.gameObject.activeSelf == false)
            CarPos.gameObject.SetActive(true);
    }

    public void DisActiveDown()
    {
        if (CarPos.gameObject.activeSelf == true)
            CarPos.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called for each shown car. It slides in the level badge and name, refreshes every stat, and
    /// sets the lock state last.
    /// </summary>
    public void UpdateInfo(Car car)
    {
        // The level badge starts one screen width to the left of its home and the name one screen
        // width to the right; both slide home in 0.3 seconds.
        imgLevelRct.localPosition = new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);
        txtCarNameRct.localPosition = new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);
        TextDict[txtCarName].text = car.name;
        TextDict[txtCarCoin].text = car.price.ToString();
        UIAnimation.Instance.TransfromPosition(imgLevelRct, imgLevelRct.localPosition, imgLevelPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(txtCarNameRct, txtCarNameRct.localPosition, txtCarNamePos, 0.3f);

        UpdateTextCarInfo(car);

        // Fill amounts divide by fixed ceilings: a max speed of 150 gives 150/300 = 0.5, and a
        // brake of 2500 gives 2500/5000 = 0.5. Unity clamps fillAmount to 0..1, so larger values
        // show a full bar.
        ImgDict[imgSpeed].fillAmount = car.CurrentMaxSpeed / 300f;
        ImgDict[imgBrake].fillAmount = car.CurrentBrake / 5000f;
        ImgDict[imgFuel].fillAmount = car.CurrentFuel / 30f;
        ImgDict[imgAcc].fillAmount = car.CurrentAcc / 8000f;

        // The level value indexes carLevel directly, so it must be below carLevel.Length.
        ImgDict[imgLevel].sprite = carLevel[(int)car.carLevel];
        TextDict[txtLevel].text = car.carLevel.ToString();

        ImgDict[imgUp].gameObject.SetActive(false);
        ImgDict[imgColor].gameObject.SetActive(false);
        ImgDict[imgCarInfo].gameObject.SetActive(true);
        // CoinsOrDia true picks the coin icon and false the dia icon for every currency image.
        Sprite sp = car.CoinsOrDia ? coin : dia;
        for (int i = 0; i < ConisOrDia.Length; i++)
        {
            ConisOrDia[i].sprite = sp;
        }
        // Goes through the Lock setter, which also shows the lock or unlock group and animates the
        // buy button for locked cars.
        Lock = car.Locked;
    }

    public void UpdateTextCarInfo(Car car)
    {
        TextDict[txtMaxSpeed].text = car.CurrentMaxSpeed.ToString();
        TextDict[txtMaxFuel].text = car.CurrentFuel.ToString();
        TextDict[txtBrake].text = car.CurrentBrake.ToString();
        TextDict[txtAcc].text = car.CurrentAcc.ToString();

        // Levels are stored from zero and shown from one: a SpeedLevel of 0 is displayed as
        // "Lv.1".
        TextDict[txtLevelSpeed].text = "Lv." + (car.SpeedLevel + 1);
        TextDict[txtLevelBrake].text = "Lv." + (car.BrakeLevel + 1);
        TextDict[txtLevelFuel].text = "Lv." + (car.FuelLevel + 1);
        TextDict[txtLevelAcc].text = "Lv." + (car.AccLevel + 1);

        // When a stat is at its cap, its current, next and cost labels all show "Max" in place of
        // numbers.
        if (!car.SpeedMax)
        {
            TextDict[txtCurrentSpeed].text = car.CurrentMaxSpeed.ToString();
            TextDict[txtNextSpeed].text = car.NextMaxSpeed.ToString();
            TextDict[txtSpeedUpCoins].text = car.NextSpeedCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentSpeed].text = Max;
            TextDict[txtNextSpeed].text = Max;
            TextDict[txtSpeedUpCoins].text = Max;
        }
        if (!car.BrakeMax)
        {
            TextDict[txtCurrentBrake].text = car.CurrentBrake.ToString();
            TextDict[txtNextBrake].text = car.NextBrake.ToString();
            TextDict[txtBrakeUpCoins].text = car.NextBrakeCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentBrake].text = Max;
            TextDict[txtNextBrake].text = Max;
            TextDict[txtBrakeUpCoins].text = Max;
        }
        if (!car.FuelMax)
        {
            TextDict[txtCurrentFuel].text = car.CurrentFuel.ToString();
            TextDict[txtNextFuel].text = car.NextFuel.ToString();
            TextDict[txtFuelUpCoins].text = car.NextFuelCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentFuel].text = Max;
            TextDict[txtNextFuel].text = Max;
            TextDict[txtFuelUpCoins].text = Max;
        }
        if (!car.AccMax)
        {
            TextDict[txtCurrentAcc].text = car.CurrentAcc.ToString();
            TextDict[txtNextAcc].text = car.NextAcc.ToString();
            TextDict[txtAccUpCoins].text = car.NextAccCoins.ToString();
        }
        else
        {
            TextDict[txtCurrentAcc].text = Max;
            TextDict[txtNextAcc].text = Max;
            TextDict[txtAccUpCoins].text = Max;
        }
    }

    public void DestroyCar()
    {
        // Unity's overloaded null check also treats an already destroyed object as null. Clearing
        // the field lets ShowCar and HidePanel call this whether or not a car exists.
        if (null != CurrCarObj)
        {
            GameObject.Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ActiveDown();
        // Colour, bonus and sign-in overlays are closed every time the panel opens.
        ImgDict[imgColor].gameObject.SetActive(false);
        ImgDict[imgBonus].gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(false);
        // btnNext slides in from 100 units right and the unlocked group from 100 units below, each
        // over 0.2 seconds.
        Vector3 temp = new Vector3(btnNextPos.x + 100, btnNextPos.y, btnNextPos.z);
        UIAnimation.Instance.TransfromPosition(btnNextRct, temp, btnNextPos, 0.2f);

        temp = new Vector3(objUnLockedPos.x, objUnLockedPos.y - 100, objUnLockedPos.z);
        UIAnimation.Instance.TransfromPosition(objUnLocked, temp, objUnLockedPos, 0.2f);

        // The info panel moves in two steps, from 100 left of home to 50 right of it and then back
        // home, an overshoot-and-settle path. The second call carries an extra 0.3f argument.
        Vector3 temp2 = new Vector3(imgCarInfoPos.x - 100, imgCarInfoPos.y, imgCarInfoPos.z);
        temp = new Vector3(imgCarInfoPos.x + 50, imgCarInfoPos.y, imgCarInfoPos.z);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, temp2, temp, 0.2f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, temp, imgCarInfoPos, 0.2f, 0.3f);
    }

    public override void HidePanel()
    {
        // The car instance is destroyed and the stage hidden before the base panel is hidden, so
        // no car remains in the scene while the screen is closed.
        DestroyCar();
        DisActiveDown();
        base.HidePanel();
    }

    void OnBtnShowUp()
    {
        // Navigation and purchase controls are hidden so that, while upgrading, only Back closes
        // the panel.
        objUnLocked.gameObject.SetActive(false);
        ButtonDict["btnNext"].gameObject.SetActive(false);
        ButtonDict[btnPreCar].gameObject.SetActive(false);
        ButtonDict[btnNextCar].gameObject.SetActive(false);

        ImgDict[imgUp].gameObject.SetActive(true);

        // The upgrade panel rises from 200 units below its home while the info panel moves to its
        // raised position, both in 0.3 seconds.
        imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 200, imgUpPos.z);
        UIAnimation.Instance.TransfromPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f);
        UIAnimation.Instance.TransfromPosition(imgCarInfoRct, imgCarInfoPos, imgCarInfoToUpPos, 0.3f);
    }

    public void OnBtnShowColor()
    {
        // Works as a toggle, and btnNext is always set to the opposite of the colour panel's
        // visibility.
        if (ImgDict[imgColor].gameObject.activeSelf)
        {
            ImgDict[imgColor].gameObject.SetActive(false);
            ButtonDict["btnNext"].gameObject.SetActive(true);
        }
        else
        {
            ImgDict[imgColor].gameObject.SetActive(true);
            ButtonDict["btnNext"].gameObject.SetActive(false);
        }
    }

    public void OnBtnSign()
    {
        CarPos.gameObject.SetActive(true);
        ImgDict["imgSign"].gameObject.SetActive(false);
        // Stopping by name only affects coroutines started with the string overload, which is how
        // StartUpdateSignTime starts UpdateSignTime.
        StopCoroutine("UpdateSignTime");
    }

    public void StartUpdateSignTime()
    {
        StartCoroutine("UpdateSignTime");
    }

    /// <summary>
    /// num is the count of slots already claimed. Slots below num show their claimed image and the
    /// remaining slots show countdown text, all seven claim buttons start hidden, and CalculateTime
    /// may then reveal the claim button for slot num.
    /// </summary>
    public void ShowSign(int num, bool b, System.DateTime last)
    {
        CarPos.gameObject.SetActive(false);
        ImgDict["imgSign"].gameObject.SetActive(true);
        for (int i = 0; i < 7; i++)
        {
            ButtonDict["btnSign" + i].gameObject.SetActive(false);
            TextDict["txtSign" + i].gameObject.SetActive(false);
            if (i < num)
            {
                ImgDict["imgGetSign" + i].gameObject.SetActive(true);
            }
            else
            {
                TextDict["txtSign" + i].gameObject.SetActive(true);
            }
        }
        if (num == 0)
            ButtonDict["btnSign" + 0].gameObject.SetActive(true);

        CalculateTime(last, num);
    }

    public void CalculateTime(System.DateTime last, int num)
    {
        // With all seven slots (0 to 6) claimed there is nothing left to count down, and dayNum
        // and the timer fields keep their previous values.
        if (num > 6)
            return;
        dayNum = num;
        now = System.DateTime.Now;
        // A full day since the last claim makes slot num claimable right away. The h, m and s
        // fields are left unchanged on this branch.
        if ((now - last).Days >= 1)
        {
            ButtonDict["btnSign" + num].gameObject.SetActive(true);
            TextDict["txtSign" + num].gameObject.SetActive(false);
        }
        else
        {
            // Computes the time until last's time of day comes round again. For last 10:20:30 and
            // now 15:45:10, h = 24 - 15 + 10 = 19; minutes borrow, so m = 60 - 45 + 20 = 35 and h
            // = 18; seconds give s = 30 - 10 = 20, for 18:35:20.
            if (now.Hour > last.Hour)
            {
                h = 24 - now.Hour + last.Hour;
            }
            else
                if (now.Hour < last.Hour)
            {
                // A later hour on last means last was yesterday: last 20:00:00 and now 08:00:00
                // give h = 12.
                h = last.Hour - now.Hour;
            }
            else
            {
                // Equal hours count as a full 24 when last was earlier today (the minute borrow
                // below can lower it to 23), and as 0 when last was yesterday at a later time.
                h = now.TimeOfDay > last.TimeOfDay ? 24 : 0;
            }
            if (now.Minute > last.Minute)
            {
                m = 60 - now.Minute + last.Minute;
                h--;
            }
            else
            {
                m = last.Minute - now.Minute;
            }
            // A second borrow that takes m below zero wraps it to 59 and takes one more hour.
            if (now.Second > last.Second)
            {
                s = 60 - now.Second + last.Second;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                }

            }
            else
            {
                s = last.Second - now.Second;
            }
        }
    }

    /// <summary>
    /// Runs until stopped by name, updating once per second of scaled game time. Each loop writes
    /// the labels first and then counts down one second.
    /// </summary>
    public IEnumerator UpdateSignTime()
    {
        while (true)
        {
            for (int i = dayNum; i < 7; i++)
            {
                // Later slots add whole days: with dayNum 2 and 18:35:20 left, slot 2 shows
                // 18:35:20 and slot 3 shows 42:35:20. "00" pads each field to two digits.
                TextDict["txtSign" + i].text = ((24 * (i - dayNum) + h).ToString("00") + ":" + m.ToString("00") + ":" + s.ToString("00"));
            }

            s--;
            if (s < 0)
            {
                s = 59;
                m--;
                if (m < 0)
                {
                    m = 59;
                    h--;
                    // When the countdown runs past zero, slot dayNum's claim button appears and
                    // the countdown labels up to that slot are hidden.
                    if (h < 0 && dayNum < 7)
                    {
                        ButtonDict["btnSign" + dayNum].gameObject.SetActive(true);
                        for (int i = 0; i <= dayNum; i++)
                            TextDict["txtSign" + i].gameObject.SetActive(false);
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// The 3D car stage is hidden while the bonus panel is open and shown again when it closes.
    /// </summary>
    void ShowBonus(bool isShow)
    {
        if (isShow)
        {
            CarPos.gameObject.SetActive(false);
            ImgDict[imgBonus].gameObject.SetActive(true);
        }
        else
        {
            CarPos.gameObject.SetActive(true);
            ImgDict[imgBonus].gameObject.SetActive(false);
        }
    }

}
