// The host's part: the level scenes, the tutorial and the level prefabs, built from the game's classes with
// the fields the inspector would set and placeholder art. Roads run along +z, 16 wide, their surface at y = 0;
// each course drops 10 to a lower road that leads to the finish.
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>The levels of the game data: level N plays in scene N with the prefab Level/LevelN.</summary>
    public const int Count = 4;

    /// <summary>The follow camera's presets: what InGame and StuntCtrl ask for, and the level's camera zone.</summary>
    static readonly string[] Views = { "Car0", "InAir", "CarBoost", "CarDrifting", "Pause", "Car1" };
    static readonly float[] Distance = { 8, 12, 10, 8, 6, 7 }, Height = { 3, 5, 2.5f, 3, 2, 2 }, Angle = { 0, 0, 0, 25, 160, 0 };
    static readonly string[] Tips = { "HOLD THE THROTTLE, STEER WITH UP AND DOWN", "SWIPE IN THE AIR FOR A STUNT", "DRIVE THROUGH THE FINISH" };

    public static void Register()
    {
        for (int n = 1; n <= Count; n++)
        {
            int level = n;
            Engine.Scene("scene" + n, () => Stage(false));
            Engine.Prefab("Level/Level" + n, () => Course(level));
        }
        Engine.Scene("Tutorial", TutorialScene);
    }

    /// <summary>
    /// A level scene: the game, its camera and its UI; InGame spawns the car and the level. The tutorial's
    /// (an editor level, its car and course in the scene) offers no way back to the garage.
    /// </summary>
    static InGame Stage(bool editorLevel)
    {
        InGame game = Build.Obj("InGame", null, Vector3.zero).AddComponent<InGame>();
        game.isEditorLevel = editorLevel;
        game.followCamera = FollowCamera();
        game.ui = Ui(!editorLevel);
        return game;
    }

    static SmoothFollow FollowCamera()
    {
        SmoothFollow follow = Build.Obj("FollowCamera", null, new Vector3(0, 5, -10)).AddComponent<SmoothFollow>();
        follow.theCameraparent = Build.Obj("CameraParent", follow.transform, Vector3.zero).transform;
        follow.theCamera = Build.Obj("Camera", follow.theCameraparent, Vector3.zero).AddComponent<Camera>();
        follow.theCamera.gameObject.AddComponent<CameraScale>();
        Transform views = Build.Obj("CameraPositions", null, Vector3.zero).transform;
        follow.pointList = new CameraPositionDate[Views.Length];
        for (int i = 0; i < Views.Length; i++)
        {
            int v = i;
            follow.pointList[i] = Build.Add<CameraPositionDate>(Build.Obj(Views[i], views, Vector3.zero), c =>
            {
                c.distance = Distance[v];
                c.height = Height[v];
                c.angle = Angle[v];
                c.fixedToTarget = Views[v] == "Car1";
            });
        }
        return follow;
    }

    static InGameUI Ui(bool garage)
    {
        Transform canvas = Build.Node("Canvas", null).transform;
        InGameUI ui = canvas.gameObject.AddComponent<InGameUI>();
        ui.blackForeground = Build.Picture(canvas, "Black");
        ui.blackForeground.color = Color.black;
        ui.blackForeground.enabled = false;
        Build.Node("TouchPlanel", canvas).AddComponent<TouchPlanel>();

        Transform run = Build.Panel(canvas, "GameRun", true).transform;
        ui.gameRunUi = run.gameObject;
        ui.speedText = Build.Label(run, "Speed");
        ui.scoretext = Build.Label(run, "Score");
        ui.timeText = Build.Label(run, "Time");
        ui.starText = Build.Label(run, "Stars", "0");
        ui.stuntBar = Build.Node("StuntBar", run);
        ui.stuntText = Build.Label(ui.stuntBar.transform, "Stunts", "0");
        ui.breakBar = Build.Node("BreakBar", run);
        ui.breakText = Build.Label(ui.breakBar.transform, "Breaks", "0");
        ui.nosBar = Build.Add<NosBar>(Build.Node("NosBar", run), b => b.valueBar = Build.Picture(b.transform, "Value"));
        ui.balanceBar = Build.Add<BalanceBar>(Build.Node("BalanceBar", run), b => b.bar = Build.Slider(b.transform, "Bar", -1, 1, 0));
        ui.balanceBar.transform.localScale = Vector3.zero;
        ui.ctrls = new[] { Controls(run, ui, "Buttons", true), Controls(run, ui, "Tilt", false) };
        Build.Button(run, "PauseGame", ui.PauseGame);
        Build.Button(run, "BackSavePoint", ui.BackSavePoint);

        ui.showInfoPanel = Build.Add<StuntInfoPanel>(Build.Node("StuntInfoPanel", canvas), p => p.textInfoCopy = Engine.Asset(() =>
            Build.Add<StuntInfoBar>(Build.Node("StuntInfoBar", null), b => b.text = Build.Label(b.transform, "Text")).gameObject));
        ui.showBigInfo = Build.Add<BigInfoBar>(Build.Node("BigInfoBar", canvas), b => b.text = Build.Label(b.transform, "Text"));

        ui.TutorialPanel = Build.Node("TutorialPanel", canvas);
        ui.tips = new GameObject[Tips.Length];
        for (int i = 0; i < Tips.Length; i++)
        {
            Transform tip = Build.Node("Tip" + i, ui.TutorialPanel.transform).transform;
            ui.tips[i] = tip.gameObject;
            Build.Label(tip, "Text", Tips[i]);
            if (i == 1) Build.Add<Tip2Animate>(tip.gameObject, t => { t.finger = Build.Picture(tip, "Finger"); t.arrow = Build.Picture(tip, "Arrow").rectTransform; });
            else Build.Button(tip, "ClosePanel", ui.ClosePanel);
        }
        ui.TutorialPanel.SetActive(false);

        Transform pause = Build.Panel(canvas, "Pause", false).transform;
        Build.Button(pause, "ContinueGame", ui.ContinueGame);
        Build.Button(pause, "ResetGame", ui.ResetGame);
        if (garage) Build.Button(pause, "BackGarage", ui.BackGarage);
        ui.sensitivityBar = Build.Slider(pause, "Sensitivity", 1, 5, 2);
        PauseSetCtrl setCtrl = Build.Node("PauseSetCtrl", pause).AddComponent<PauseSetCtrl>();
        setCtrl.page = Build.Node("Page", setCtrl.transform).transform;
        setCtrl.list = new[] { Build.Label(setCtrl.page, "Buttons", "BUTTONS").gameObject, Build.Label(setCtrl.page, "Tilt", "TILT").gameObject };
        setCtrl.left = Build.Button(setCtrl.transform, "Left", setCtrl.Left).gameObject;
        setCtrl.right = Build.Button(setCtrl.transform, "Right", setCtrl.Right).gameObject;

        ui.gameover = Results(canvas, ui, garage);
        return ui;
    }

    /// <summary>A control layout: steering buttons (layout 0 only; tilt steers in layout 1), throttle, boost, brake.</summary>
    static GameObject Controls(Transform parent, InGameUI ui, string name, bool steer)
    {
        Transform c = Build.Node(name, parent).transform;
        if (steer)
        {
            Build.Hold(c, "OnUp", ui.OnUpDown, ui.OnUpUp);
            Build.Hold(c, "OnDown", ui.OnDownDown, ui.OnDownUp);
        }
        Build.Hold(c, "OnThrottle", ui.OnThrottleDown, ui.OnThrottleUp);
        Build.Hold(c, "Boost", ui.BoostDown, ui.BoostUp);
        Build.Hold(c, "Break", ui.BreakDown, ui.BreakUp);
        return c.gameObject;
    }

    /// <summary>The results screen: rows time, stars and points (own value, target, tick), medal, score, coins.</summary>
    static GameOver Results(Transform canvas, InGameUI ui, bool garage)
    {
        Transform panel = Build.Panel(canvas, "GameOver", false).transform;
        GameOver over = panel.gameObject.AddComponent<GameOver>();
        over.breakImage = over.otherImage = Build.Art("Art/icon");
        over.medalsImage = new[] { Build.Art("Art/icon"), Build.Art("Art/icon"), Build.Art("Art/icon"), Build.Art("Art/icon") };
        over.Scoreboard = Build.Picture(panel, "Scoreboard");
        over.other = Build.Picture(panel, "Other");
        over.medal = Build.Picture(panel, "Medal");
        string[] rows = { "Time", "Stars", "Points" };
        over.list = new GameObject[rows.Length];
        over.selfTextList = new Text[rows.Length];
        over.targetTextList = new Text[rows.Length];
        over.yess = new Transform[rows.Length];
        for (int i = 0; i < rows.Length; i++)
        {
            over.list[i] = Build.Node(rows[i], panel);
            over.list[i].AddComponent<CanvasGroup>();
            over.selfTextList[i] = Build.Label(over.list[i].transform, "Self");
            over.targetTextList[i] = Build.Label(over.list[i].transform, "Target");
            over.targetTextList[i].gameObject.AddComponent<Outline>();
            over.yess[i] = Build.Picture(over.list[i].transform, "Yes").transform;
            over.yess[i].localScale = Vector3.zero;
        }
        over.score = Build.Label(panel, "Score");
        over.coin = Build.Label(panel, "Coin");
        over.carParent = Build.Node("CarParent", Build.Panel(panel, "CarIn", false).transform).transform;
        Build.Button(Build.Panel(panel, "GameOverButton", false).transform, "NextLevel", ui.NextLevel);
        Transform buttons2 = Build.Panel(panel, "GameOverButton2", false).transform;
        Build.Button(buttons2, "ResetGame", ui.ResetGame);
        if (garage) Build.Button(buttons2, "BackGarage", ui.BackGarage);
        return over;
    }

    /// <summary>The tutorial: the same UI with the car and a short course in the scene, and tips on the way.</summary>
    static void TutorialScene()
    {
        InGame game = Stage(true);
        game.needTime = 60;
        game.needStar = 1;
        game.needOther = 1;
        game.car = ((GameObject)Object.Instantiate(Resources.Load("Car/car5"))).GetComponent<CarInput>();
        game.car.sensitivityBar = game.ui.sensitivityBar;
        Transform root = Build.Obj("Course", null, Vector3.zero).transform;
        Drop(root, 100, 240);
        Star(root, 40);
        // Tip 0 where the car starts, tip 1 in the air past the ledge, tip 2 before the finish.
        Vector3[] tips = { new Vector3(0, 1, 4), new Vector3(0, -2, 110), new Vector3(0, -8, 200) };
        for (int i = 0; i < tips.Length; i++)
            Trigger("TutorialCube", root, tips[i], new Vector3(16, 8, 1)).AddComponent<TutorialCube>().index = i;
    }

    /// <summary>
    /// Level N: level 1 is the full course (every road thing and the moving scenery), level 2 a short stunt
    /// course, levels 3 and 4 short courses of crates to break.
    /// </summary>
    static GameObject Course(int n)
    {
        Transform root = Build.Obj("Level" + n, null, Vector3.zero).transform;
        float ledge = n == 1 ? 160 : 100;
        Drop(root, ledge, n == 1 ? 400 : 260);
        float[] stars = n == 1 ? new float[] { 25, 90, 300 } : new float[] { 30, 60, 200 };
        foreach (float z in stars) Star(root, z);
        if (n >= 3)
            for (int i = 0; i < 10; i++) Crate(root, 40 + i * 6);
        if (n == 1) Things(root);
        return root.gameObject;
    }

    static GameObject Trigger(string name, Transform parent, Vector3 at, Vector3 size)
    {
        GameObject go = Build.Obj(name, parent, at);
        Build.Box(go, size, true);
        return go;
    }

    /// <summary>A solid thing with a look.</summary>
    static GameObject Look(string name, Transform parent, Vector3 at, Vector3 size, bool trigger = false)
    {
        GameObject go = Build.Obj(name, parent, at);
        Build.Box(go, size, trigger);
        go.AddComponent<MeshRenderer>();
        return go;
    }

    /// <summary>A thing on the road, tagged as a road item InGame hides when far from the car.</summary>
    static GameObject Solid(string name, Transform parent, Vector3 at, Vector3 size, bool trigger = false)
    {
        GameObject go = Look(name, parent, at, size, trigger);
        go.tag = "RoadItem";
        return go;
    }

    /// <summary>Broken pieces (an asset): a body flung by the game, or only a look.</summary>
    static GameObject Pieces(string name, bool body)
    {
        return Engine.Asset(() =>
        {
            GameObject go = Build.Obj(name, null, Vector3.zero);
            go.AddComponent<MeshRenderer>();
            if (body) go.AddComponent<Rigidbody>();
            return go;
        });
    }

    /// <summary>A road piece from z0 to z1, its surface at y, with the road trigger that gives the way ahead.</summary>
    static void Road(Transform root, string name, float z0, float z1, float y)
    {
        GameObject road = Build.Obj(name, root, new Vector3(0, y, z0));
        Build.Box(road, new Vector3(16, 1, z1 - z0), false, "Road").center = new Vector3(0, -0.5f, (z1 - z0) / 2);
        road.AddComponent<MeshRenderer>();
        GameObject trigger = Build.Obj("RoadTrigger", road.transform, Vector3.zero);
        Build.Box(trigger, new Vector3(16, 4, z1 - z0), true).center = new Vector3(0, 1, (z1 - z0) / 2);
        trigger.AddComponent<RoadTrigger>();
    }

    /// <summary>
    /// The course: the start, a road to the ledge, the lower road 10 below to the finish, save points on
    /// both, out-of-bounds zones beside the upper road and water far below.
    /// </summary>
    static void Drop(Transform root, float ledge, float end)
    {
        Road(root, "Road", 0, ledge, 0);
        Road(root, "LowRoad", ledge, end, -10);
        Build.Obj("StartPoint", root, new Vector3(0, 0.4f, 5));
        float[] saves = { 10, ledge + 70 };
        for (int i = 0; i < saves.Length; i++)
        {
            GameObject save = Trigger("SavePoint", root, new Vector3(0, i == 0 ? 0.4f : -9.6f, saves[i]), new Vector3(16, 4, 1));
            save.AddComponent<SavePoint>().savePoint = save.transform;
        }
        for (int side = -1; side <= 1; side += 2)
            Trigger("OutSide", root, new Vector3(side * 24, -5, ledge / 2), new Vector3(30, 30, ledge)).AddComponent<OutSideTriger>();
        // The lower road runs over water, deep enough that the car parked at -100 for the results
        // (InGame.ShowGameOver) is not sent back.
        GameObject water = Trigger("Water", root, new Vector3(0, -90, end / 2), new Vector3(200, 1, end + 100));
        water.AddComponent<WaterCtrl>().par = Build.Particles(water.transform, "Splash");
        Trigger("FinishDoor", root, new Vector3(0, -8, end - 20), new Vector3(16, 6, 1)).AddComponent<FinishDoor>();
        Build.Obj("GameOverPoint", root, new Vector3(6, -7, end - 5)).transform.LookAt(new Vector3(0, -9, end - 20));
    }

    static void Star(Transform root, float z)
    {
        GameObject star = Solid("Star", root, new Vector3(0, z < 100 ? 1 : -9, z), Vector3.one * 1.5f, true);
        star.AddComponent<Star>().par = Build.Particles(star.transform, "Par");
    }

    static void Crate(Transform root, float z)
    {
        GameObject crate = Solid("Box", root, new Vector3(0, 0.5f, z), Vector3.one);
        crate.AddComponent<Rigidbody>();
        Build.Add<Box>(crate, b => { b.itemName = "box"; b.breakpice = Pieces("BoxPieces", false); });
    }

    /// <summary>Level 1's road things, in the order the car meets them, and the moving scenery.</summary>
    static void Things(Transform root)
    {
        Crate(root, 40);
        Build.Add<Can>(Solid("Can", root, new Vector3(0, 0.6f, 50), new Vector3(0.8f, 1.2f, 0.8f)), c => { c.itemName = "jerrican"; c.changeBodys = new[] { Pieces("CanBody", true) }; });
        GameObject tyres = Build.Obj("Tyres", root, new Vector3(0, 0, 60));
        tyres.tag = "RoadItem";
        Build.Add<ItemGroups>(tyres, g => g.itemName = "tyres");
        for (int i = -1; i <= 1; i += 2)
        {
            GameObject tyre = Look("Tyre", tyres.transform, new Vector3(i * 0.6f, 0.4f, 0), Vector3.one * 0.8f);
            tyre.AddComponent<Rigidbody>().useGravity = false;
            Build.Add<Tyre>(tyre, t => { t.itemName = "tyres"; t.isInGroup = true; });
        }
        GameObject wreck = Solid("Wreck", root, new Vector3(0, 0.75f, 70), new Vector3(2, 1.5f, 4));
        Build.Add<CarItem>(wreck, w =>
        {
            w.itemName = "BrokenCar_red";
            w.destoryTime = 0.5f;
            w.zScaleTo = 0.4f;
            w.nomralBody = Build.Obj("Normal", wreck.transform, Vector3.zero);
            w.breakBody = Build.Obj("Broken", wreck.transform, Vector3.zero);
            w.nomralBody.AddComponent<MeshRenderer>();
            w.breakBody.AddComponent<MeshRenderer>();
        });
        GameObject barrier = Solid("Barrier", root, new Vector3(0, 0.5f, 80), new Vector3(4, 1, 0.3f), true);
        barrier.AddComponent<Rigidbody>();
        for (int i = -1; i <= 1; i += 2)
        {
            GameObject part = Build.Obj("Part", barrier.transform, new Vector3(i, 0, 0));
            part.AddComponent<Rigidbody>().isKinematic = true;
            Build.Box(part, new Vector3(2, 1, 0.3f)).enabled = false;
        }
        Build.Add<Plate>(barrier, p => p.itemName = "barrier");
        Giant giant = Build.Obj("Giant", root, new Vector3(0, 1, 100)).AddComponent<Giant>();
        for (int i = 0; i < 3; i++) Trigger("GiantTrigger", giant.transform, new Vector3(0, 0, i * 5), new Vector3(16, 4, 1)).AddComponent<GiantTrigger>();
        Trigger("SpeedLimit", root, new Vector3(0, 1, 115), new Vector3(16, 4, 1)).AddComponent<SpeedLimit>().speedLimit = 20;
        // The ramp under the right wheels only rolls the car onto its left wheels; the tilt trigger waits at its top.
        GameObject ramp = Build.Obj("TiltRamp", root, new Vector3(1.3f, 0.5f, 126));
        ramp.transform.rotation = Quaternion.Euler(-Mathf.Atan2(1, 8) * Mathf.Rad2Deg, 0, 0);
        Build.Box(ramp, new Vector3(1.6f, 0.2f, Mathf.Sqrt(65)), false, "Road").center = new Vector3(0, -0.1f, 0);
        Build.Add<Tiltitem>(Trigger("Tiltitem", root, new Vector3(0, 1, 130), new Vector3(16, 4, 0.5f)), t => { t.distance = 15; t.speed = 15; });
        GameObject circle = Trigger("FlyCircle", root, new Vector3(0, -10, 260), new Vector3(6, 8, 1));
        circle.GetComponent<BoxCollider>().center = new Vector3(0, 2, 0);
        circle.tag = "RoadItem";
        circle.AddComponent<Rigidbody>().isKinematic = true;
        Build.Add<FlyCircle>(circle, f =>
        {
            f.lFly = Look("LFly", circle.transform, new Vector3(-4, 5, 0), new Vector3(2, 0.3f, 2)).transform;
            f.rFly = Look("RFly", circle.transform, new Vector3(4, 5, 0), new Vector3(2, 0.3f, 2)).transform;
            f.bodylist = new[] { f.lFly.gameObject, f.rFly.gameObject };
        });
        GameObject zone = Trigger("CameraTrigger", root, new Vector3(0, -8, 320), new Vector3(16, 6, 20));
        Build.Add<CameraTrigger>(zone, c => c.cameraPoint = Build.Obj("CameraPoint", zone.transform, new Vector3(10, 5, 0)).transform);
        Scenery(root);
    }

    static void Scenery(Transform root)
    {
        Helicopter helicopter = Build.Obj("Helicopter", root, new Vector3(20, 30, 60)).AddComponent<Helicopter>();
        helicopter.screw = Build.Obj("Screw", helicopter.transform, Vector3.up).transform;
        Build.Add<Shadow>(Build.Obj("HelicopterShadow", root, Vector3.zero), s => { s.target = helicopter.transform; s.offset = new Vector3(0, -30, 0); });
        Build.Add<Sun>(Build.Obj("Sun", root, new Vector3(0, 80, 0)), s => { s.target = helicopter.transform; s.position = new Vector3(50, 0, 50); });
        GameObject arrow = Build.Obj("RollArrow", root, new Vector3(-6, 2, 150));
        arrow.AddComponent<MeshRenderer>();
        arrow.AddComponent<RollArrow>();
        GameObject stage = Build.Obj("PeopleStage", root, new Vector3(-12, -9, 385));
        stage.AddComponent<MeshRenderer>();
        Build.Add<PeopleStage>(stage, p => { p.p0 = Resources.Load<Texture>("Art/view"); p.p1 = Resources.Load<Texture>("Art/icon"); });
        Build.Obj("Fire", root, new Vector3(10, 0, 158)).AddComponent<FireTween>();
        Build.Add<LookTarget>(Build.Obj("Cheerleader", root, Vector3.zero), l =>
        {
            l.positionTarget = stage.transform;
            l.positionOffset = new Vector3(0, 2, 0);
            l.target = root.Find("FinishDoor");
        });
    }
}
