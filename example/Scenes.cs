// The scenes that the Unity editor would hold, built as objects: every named child that the views
// look up, nested as a player sees them, with the Inspector fields set and blank sprites and clips.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>MapView.sceneName: one level scene each.</summary>
    public static readonly string[] Levels = { "Level0", "Level1", "Level2", "Level3" };

    /// <summary>
    /// These three are built once and registered as prefabs, then reused by every later scene load
    /// through the ?? checks and the mapCard null test.
    /// </summary>
    static RCC_CarControllerV3[] cars;
    static GameObject mapCard;
    static GameObject[] points;

    /// <summary>
    /// Builds children from a spec: names split by spaces, "(" ... ")" nests, a leading "!" makes the
    /// object inactive. btn* get an Image and a Button, txt* a Text, img* an Image, drop* a Dropdown
    /// and *Slider a Slider.
    /// </summary>
    static void Build(Transform parent, string spec)
    {
        Transform last = null;
        // Tokens are single parentheses or runs of characters other than spaces and parentheses.
        // "imgLevel( txtLevel )" yields imgLevel, (, txtLevel, ). "(" descends into the object
        // just made and ")" climbs back, so every "(" must follow a name.
        foreach (Match m in Regex.Matches(spec, @"[()]|[^\s()]+"))
        {
            if (m.Value == "(")
            {
                parent = last;
            }
            else if (m.Value == ")")
            {
                parent = parent.parent;
            }
            else
            {
                string name = m.Value.TrimStart('!');
                GameObject go = new GameObject(name);
                go.transform.SetParent(parent, false);
                // childCount already includes the new object, so the first child sits at local x
                // 40, the second at 80, and so on, all at y -40.
                go.transform.localPosition = new Vector3(parent.childCount * 40, -40, 0);
                // The "!" is stripped for the name but tested on the raw token, so "!Load" gives
                // an inactive object named Load.
                go.SetActive(!m.Value.StartsWith("!"));
                // The prefix rules are independent, so a name can pick up several components: a
                // btn name gets an Image and a Button.
                if (name.StartsWith("btn") || name.StartsWith("img"))
                {
                    go.AddComponent<Image>();
                }
                if (name.StartsWith("btn"))
                {
                    go.AddComponent<Button>();
                }
                if (name.StartsWith("txt"))
                {
                    go.AddComponent<Text>();
                }
                if (name.StartsWith("drop"))
                {
                    // Every dropdown starts with these three options. Level replaces dropControl's
                    // list afterwards.
                    go.AddComponent<Dropdown>().options = "Top Hood Back".Split(' ').Select(o => new Dropdown.OptionData(o)).ToList();
                }
                if (name.EndsWith("Slider"))
                {
                    go.AddComponent<Slider>();
                }
                last = go.transform;
            }
        }
    }

    /// <summary>
    /// Only the world height can be given. The garage stage passes 100, and everything else sits at
    /// the origin.
    /// </summary>
    static GameObject Root(string name, string spec, float y = 0)
    {
        GameObject root = new GameObject(name);
        root.transform.position = new Vector3(0, y, 0);
        Build(root.transform, spec);
        return root;
    }

    /// <summary>
    /// The root takes the component type's name, and the spec is built under it before T is added.
    /// In use, the inspector callback fills fields of the new component.
    /// </summary>
    static T View<T>(string spec, Action<T> inspector = null) where T : Component, new() => Root(typeof(T).Name, spec).AddComponent(inspector);

    /// <summary>
    /// Inactive children are searched too. First throws when the name is absent, so a spec missing
    /// a name that an inspector needs fails while the scene is built.
    /// </summary>
    static T In<T>(Component c, string name) where T : Component => c.GetComponentsInChildren<T>(true).First(k => k.name == name);

    /// <summary>
    /// n sprites named sprite0 up to sprite(n-1).
    /// </summary>
    static Sprite[] Blank(int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = "sprite" + i }).ToArray();

    /// <summary>
    /// One second of mono audio: 44100 samples at 44100 Hz, not streamed.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>In both scenes: the car prefabs and the sound manager.</summary>
    static void Context()
    {
        // One car per Car.cars entry, so element i of the returned array matches Car.cars[i], as
        // GameContext requires. Each has a Body with a Renderer, which Paint colours, and a
        // HoodCamera child.
        cars = cars ?? Enumerable.Range(0, Car.cars.Length).Select(i =>
        {
            GameObject car = Root("Car" + i, "Body HoodCamera");
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCC_AICarController>();
            car.transform.FindChild("Body").gameObject.AddComponent<Renderer>();
            car.transform.FindChild("HoodCamera").gameObject.AddComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
            car.transform.FindChild("HoodCamera").gameObject.AddComponent<RCC_HoodCamera>();
            EngineLoop.Prefab(car);
            return car.AddComponent<RCC_CarControllerV3>(c => c.engineClip = Clip("engine"));
        }).ToArray();
        // A new GameContext is made in every scene but points at the same cached cars array.
        new GameObject("GameContext").AddComponent<GameContext>(g => g.prefabs = cars);
        new GameObject("SoundManager").AddComponent<SoundManager>(s => s.clips = new[] { Clip("bgm"), Clip("click") });
    }

    static void Garage()
    {
        Context();
        // The stage is raised to y 100. Pos1 and Pos2 are then put 10 units left and right of it.
        GameObject stage = Root("CarContainer", "CarPos Pos1 Pos2", 100);
        stage.transform.FindChild("Pos1").localPosition = new Vector3(-10, 0, 0);
        stage.transform.FindChild("Pos2").localPosition = new Vector3(10, 0, 0);
        View<MenuView>("txtTitle btnPlay btnMore btnExit btnGame1 btnGame2", v => (v.txt = In<Text>(v, "txtTitle")).text = "Tap Play to race");
        View<PopularizeView>("imgIcon imgXc txtTgName btnGame3 btnClose", v =>
        {
            v.TGIcon = In<Image>(v, "imgIcon");
            v.TGXc = In<Image>(v, "imgXc");
            v.icons = Blank(3);
            v.xcs = Blank(3);
            v.tgNane = new[] { "Extreme Speed", "Highway Duel", "Speed Storm" };
        });
        // swatches expands to " btnColor1 … btnColor13". sign expands to seven triplets, btnSign0
        // txtSign0 !imgGetSign0 through index 6, with the get-sign images inactive.
        string swatches = string.Concat(Enumerable.Range(1, 13).Select(i => " btnColor" + i));
        string sign = string.Concat(Enumerable.Range(0, 7).Select(i => $" btnSign{i} txtSign{i} !imgGetSign{i}"));
        View<CarsView>("btnBack btnNext btnPreCar btnNextCar btnRate btnShare btnRank btnLevel btnSet btnGame1 btnGame2 btnShowSign btnBonus btnGetFreeCoins"
            + " txtPlayerCoins btnGetCoins txtPlayerTickets btnGetTickets txtPlayerNos btnGetNos txtPlayerStars txtCarName imgLevel( txtLevel ) imgCarInfoToPos"
            + " imgCarInfo( txtMaxSpeed imgSpeed txtBrake imgBrake txtMaxFuel imgFuel txtAcc imgAcc ) objLock( txtCarCoin imgPriceIcon btnBuyCar ) objUnLocked( btnUp btnColor )"
            + " !imgUp( txtLevelSpeed txtCurrentSpeed txtNextSpeed txtSpeedUpCoins btnUpSpeed txtLevelBrake txtCurrentBrake txtNextBrake txtBrakeUpCoins btnUpBrake"
            + " txtLevelFuel txtCurrentFuel txtNextFuel txtFuelUpCoins btnUpFuel txtLevelAcc txtCurrentAcc txtNextAcc txtAccUpCoins btnUpAcc )"
            + " !imgColor(" + swatches + " btnApplyColor ) !imgSign( btnSignClose" + sign + " ) !imgBonus( txtTickets btnBonusStart btnBonusBack btnGetTicket )", v =>
        {
            for (int i = 1; i <= 13; i++)
            {
                // Swatch i gets red i/13, green 1 - i/13 and blue 0.5. btnColor1 is about (0.08,
                // 0.92, 0.5), and btnColor13 is (1, 0, 0.5).
                In<Image>(v, "btnColor" + i).color = new Color(i / 13f, 1 - i / 13f, 0.5f);
            }
            // The Bonus lives on the imgBonus panel, and the presenter's Bonus event calls its
            // Draw.
            v.bonus = In<Transform>(v, "imgBonus").gameObject.AddComponent<Bonus>();
            // One sprite per CarLevel value, four in all.
            v.carLevel = Blank(Enum.GetValues<CarLevel>().Length);
            v.ConisOrDia = new[] { In<Image>(v, "imgPriceIcon") };
            v.coin = new Sprite { name = "coin" };
            v.dia = new Sprite { name = "nos" };
            // These fields are private, so Set reaches them by reflection. Each name must match a
            // non-public instance field of CarsView, or GetField returns null and SetValue throws.
            Set(v, "CarPos", stage.transform.FindChild("CarPos"));
            Set(v, "Pos1", stage.transform.FindChild("Pos1"));
            Set(v, "Pos2", stage.transform.FindChild("Pos2"));
            Set(v, "objLock", In<RectTransform>(v, "objLock"));
            Set(v, "objUnLocked", In<RectTransform>(v, "objUnLocked"));
        });
        if (mapCard == null)
        {
            // The map card is built once, sized 200×100 and registered as a prefab. MapView
            // receives it as selectMap.
            mapCard = Root("MapCard", "txtName txtMode txtStar !imgLock( txtLockStar ) btnSelect");
            ((RectTransform)mapCard.transform).sizeDelta = new Vector2(200, 100);
            mapCard.AddComponent<MapSelelct>(c =>
            {
                c.txtName = In<Text>(c, "txtName");
                c.txtMode = In<Text>(c, "txtMode");
                c.txtStar = In<Text>(c, "txtStar");
                c.txtLockStar = In<Text>(c, "txtLockStar");
                c.imgLock = In<Transform>(c, "imgLock").gameObject;
                c.btnSelect = In<Button>(c, "btnSelect");
            });
            EngineLoop.Prefab(mapCard);
        }
        // Four map buttons, each paired with its star text. The map detail panel and Load start
        // inactive.
        View<MapView>("btnBack txtPlayerTickets btnGetTicket txtPlayerCoins btnGetCoins txtPlayerStars txtPlayerNos btnGetNos"
            + " imgSelectGameLevel( imgMapbg btnMap0 txtstarAmateur btnMap1 txtstarUrban btnMap2 txtstarClub btnMap3 txtstarProfessional btnNext )"
            + " !imgSelectGameMap( mapContainer imgSelected imgMap txtBestTime txtLimitCar txtMapDes imgBtnPlayFromPos btnPlay ) !Load", v =>
        {
            v.carContatiner = stage;
            v.Load = In<Transform>(v, "Load").gameObject;
            v.mapContainer = In<RectTransform>(v, "mapContainer");
            v.selectMap = mapCard;
            // The same Levels array that Boot registers, so every map index names a scene with a
            // builder.
            v.sceneName = Levels;
            v.sceneSprite = Blank(Levels.Length);
            // One car-class rule per level, in Levels order, and one description per mode name.
            v.cardes = new[] { "C class or better", "B class or better", "A class or better", "S class only" };
            v.modename = new[] { "Race", "Sprint" };
            v.modedes = new[] { "Finish ahead of the computer cars.", "Reach the finish before the fuel runs out." };
        });
    }

    /// <summary>Sets a serialized private field, as the Inspector does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>A race: the player's car spawns at Start, the finish is 100 units ahead.</summary>
    static void Level()
    {
        // Context runs first so GameContext and the car prefabs exist before GameMgr is added
        // below. GameMgr reads GameContext.gameContext and startPoint when it wakes.
        Context();
        GameObject start = new GameObject("Start");
        GameObject finish = new GameObject("Finish");
        // Start stays at the origin and the finish is 100 along z. GameMgr ends the race once the
        // player is within 5 units of it.
        finish.transform.position = new Vector3(0, 0, 100);
        for (int i = 1; i <= 2; i++)
        {
            // Copies of prefabs 1 and 2 keep their AI controller enabled, so GameMgr counts them
            // as computer cars. i * 4 - 6 puts them at x -2 and x 2, beside the start.
            GameObject ai = UnityEngine.Object.Instantiate(cars[i].gameObject);
            ai.name = "AI" + i;
            ai.transform.position = new Vector3(i * 4 - 6, 0, 0);
        }
        new GameObject("GameMgr").AddComponent<GameMgr>(g =>
        {
            g.startPoint = start.transform;
            g.finishPoint = finish.transform;
        });
        View<GameView>("btnPause btnNos");
        View<PauseView>("imgPause( btnResume btnMenu btnShowSet btnRestart btnSound( imgSound ) btnBlur( imgBlur ) txtSound txtBlur btnGame1 btnGame2 btnLevel btnRank !imgRestart )"
            + " !imgSet( btnCameraTop btnCameraHood btnCameraBack imgCurrentCamera dropCamera btnGravity btnArrow btnWheel imgCurrentControll dropControl musicSlider soundSlider btnCloseSet ) !Load", v =>
        {
            v.Load = In<Transform>(v, "Load").gameObject;
            v.dropCamera = In<Dropdown>(v, "dropCamera");
            v.dropControl = In<Dropdown>(v, "dropControl");
            // Control options replace the three camera-style defaults that Build gave every
            // dropdown.
            v.dropControl.options = "Gravity Arrows Wheel".Split(' ').Select(o => new Dropdown.OptionData(o)).ToList();
            v.musicSlider = In<Slider>(v, "musicSlider");
            v.soundSlider = In<Slider>(v, "soundSlider");
        });
        View<OverView>("txtRank txtTime imgStar0 imgStar1 imgStar2 txtFlyTime txtFlyCoins txtNitroTime txtNitroCoins txtSafeTime txtSafeCoins txtCoins"
            + " btnRank btnLevel btnShare btnRate btnRestart btnNext btnGame1 btnGame2 imgRate( btnRate2 btnClose )", v =>
        {
            v.stars = Enumerable.Range(0, 3).Select(i => In<Image>(v, "imgStar" + i)).ToArray();
            // All three star images start dimmed to grey.
            Array.ForEach(v.stars, s => s.color = new Color(0.3f, 0.3f, 0.3f));
        });
        Root("InputSystem", "Gravity Arrows Wheel").AddComponent<InputSystem>();
        new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
    }

    /// <summary>The point tool: a ground box, and the Main Camera under its pivot p, 10 up and 10 back, looking 45° down.</summary>
    static void Points()
    {
        // The box spans 200×200 with its top face at y 0: centre -0.5, height 1.
        new GameObject("Ground").AddComponent<BoxCollider>(b =>
        {
            b.center = new Vector3(0, -0.5f, 0);
            b.size = new Vector3(200, 1, 200);
        });
        // Six point prefabs are made once per process. Their order matches the Test fields
        // assigned below.
        points = points ?? "FreeObj HideObj TopObj BombBreakObj PlayerPosObj MedicalObj".Split(' ').Select(n =>
        {
            GameObject point = new GameObject(n);
            EngineLoop.Prefab(point);
            return point;
        }).ToArray();
        GameObject p = new GameObject("p");
        // The camera sits at the pivot's origin, (0, 10, -10), pitched 45° down, so its view
        // centre meets the ground at the world origin.
        p.transform.position = new Vector3(0, 10, -10);
        GameObject cam = new GameObject("Main Camera");
        cam.transform.SetParent(p.transform, false);
        cam.transform.localEulerAngles = new Vector3(45, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<Test>(t =>
        {
            t.FreeObj = points[0];
            t.HideObj = points[1];
            t.TopObj = points[2];
            t.BombBreakObj = points[3];
            t.PlayerPosObj = points[4];
            t.MedicalObj = points[5];
            t.p = p.transform;
            t.sensitivityR = 5;
            t.sensitivityP = 100;
            t.moveSpeed = 10;
        });
    }
}
