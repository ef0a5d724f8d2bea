/*
 * Builds the game's scene in code. Make, Add, Label, Picture and Press create objects inside an
 * inactive root and record each one in the scene list. Build fills in every reference and list the
 * game components read while nothing is active, so no Awake or OnEnable runs until root is
 * switched on at the end. Do turns console commands into button clicks, one-frame touches, timed
 * frames or focus changes, and Screen reads back what the active objects show. Build has to run
 * first, because the other two rely on the root and scene list it fills.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VALRABEX.Plugins.RewardSpin;

// The host's part: the scene the Unity editor would hold, the inspector's wiring, the frames, taps and swipes.
public static class Host
{
    /// <summary>
    /// Parent of every object made without one; it stays inactive through Build so the components
    /// under it stay asleep.
    /// </summary>
    static GameObject root;
    /// <summary>
    /// Every object made through Make, in creation order, which is also the order Screen prints
    /// them; cleared at the start of Build.
    /// </summary>
    static List<GameObject> scene = new List<GameObject>();

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent((parent ?? root).transform);
        go.SetActive(active);
        scene.Add(go);
        return go;
    }

    /// <summary>
    /// The component is added only after Make has parented the object and set its flag, so a
    /// MonoBehaviour on an object under the still inactive root gets no Awake yet.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent = null, string text = "", bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent = null, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        // Each picture gets a sprite named after its object in lower case, e.g. Lock gets lock,
        // which Screen prints as [lock].
        image.sprite = Art(name.ToLowerInvariant());
        return image;
    }

    /// <summary>
    /// Listeners are added in the order given and run in that order on a click; the rate window
    /// buttons get theirs afterwards instead.
    /// </summary>
    static Button Press(string name, GameObject parent, params UnityAction[] calls)
    {
        Button button = Add<Button>(name, parent);
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // Builds the scene, activates it (PlayerData first) and runs its first frame.
    public static void Build()
    {
        scene.Clear();
        root = new GameObject("Scene");
        root.SetActive(false);
        Add<PlayerData>("PlayerData");

        GameManager gm = Add<GameManager>("GameManager");
        MusicManager music = Add<MusicManager>("Music");
        music.tapSource = music.gameObject.AddComponent<AudioSource>();
        music.bonusMusic = music.gameObject.AddComponent<AudioSource>();
        music.defaultMusic = music.gameObject.AddComponent<AudioSource>();
        music.buy = music.gameObject.AddComponent<AudioSource>();
        gm.musicManager = music;

        TextManager texts = Add<TextManager>("Texts");
        texts.offset0 = texts.offset3 = texts.offset6 = new Vector3(-0.3f, 0, 0);
        texts.offset2 = texts.offset5 = texts.offset8 = new Vector3(0.3f, 0, 0);
        // Six rent texts and six coin images, each pointing back at the GameManager, are added to
        // the TextManager's two lists in pairs.
        for (int i = 0; i < 6; i++)
        {
            RentText rentText = Add<RentText>("RentText" + i, texts.gameObject);
            rentText.selfText = rentText.gameObject.AddComponent<TextMesh>();
            rentText.gameManager = gm;
            texts.oFFrentTexts.Add(rentText);
            RentGoldSprite coin = Add<RentGoldSprite>("Coin" + i, texts.gameObject);
            coin.gameObject.AddComponent<Image>().sprite = Art("coin");
            coin.gameManager = gm;
            texts.offRentSprite.Add(coin);
        }
        gm.textManager = texts;

        CarManager cars = Add<CarManager>("Cars");
        // Two lanes, both starting at z = 100: Line0 at x = -20 faces +z, and Line1 at x = 20 is
        // turned 180° about y and faces -z. CarManager sizes its per-lane lists from this array in
        // Awake, so the array must be filled before activation.
        cars.startPoints = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            cars.startPoints[i] = Make("Line" + i, cars.gameObject).transform;
            cars.startPoints[i].position = new Vector3(-20 + 40 * i, 0, 100);
            cars.startPoints[i].rotation = Quaternion.Euler(0, 180 * i, 0);
        }
        for (int i = 0; i < 4; i++)
        {
            CarMover car = Add<CarMover>("Car" + i, cars.gameObject, false);
            car.gameObject.AddComponent<Image>().sprite = Art("car");
            car.offDistance = 60;
            cars.offCars.Add(car);
        }
        gm.carManager = cars;

        gm.cameraHolder = Make("CameraHolder");
        gm.CameraGO = Make("Camera", gm.cameraHolder);
        gm.CameraGO.AddComponent<Camera>();
        gm.CameraGO.transform.rotation = Quaternion.Euler(40, 0, 0);
        gm.homesGO = new HouseSceneHolder[27];
        for (int i = 0; i < 27; i++)
        {
            gm.homesGO[i] = Add<HouseSceneHolder>("Building" + i);
            // Three blocks of nine buildings, each a 3 by 3 grid spaced 30 apart, with blocks 250
            // apart in z; with integer division, i = 13 gives x = 1 * 30 - 30 = 0 and z = 1 * 250
            // + 4 / 3 * 30 = 280.
            gm.homesGO[i].transform.position = new Vector3(i % 3 * 30 - 30, 0, i / 9 * 250 + i % 9 / 3 * 30);
        }
        gm.ownHouse = new HouseSceneHolder[3];
        for (int i = 0; i < 3; i++)
        {
            gm.ownHouse[i] = Add<HouseSceneHolder>("MainHouse" + i);
            // One main house 40 units before each block: z = -40, 210 and 460.
            gm.ownHouse[i].transform.position = new Vector3(0, 0, i * 250 - 40);
        }

        gm.PlayerGoldText = Label("Gold");
        gm.PlayerPerSecGoldText = Label("PerSecond");
        Press("Tap", null, gm.MainHomeButton);
        gm.HomesButtonsCanvas = Make("HomesButtons");
        gm.homesButton = new GameObject[9];
        gm.homesButtonPriseText = new Text[9];
        gm.homesButtonRentText = new Text[9];
        gm.upgradesButton = new Button[9];
        gm.homesScrolbars = new Scrollbar[9];
        for (int i = 0; i < 9; i++)
        {
            // A copy per pass is needed because the lambdas would otherwise all share i and read 9
            // once the loop ends.
            int id = i;
            // The Home buttons sit at top level, apart from the House rows under HomesButtons, so
            // deactivating that canvas leaves them pressable.
            Press("Home" + i, null, () => gm.HomeButton(id));
            gm.homesButton[i] = Make("House" + i, gm.HomesButtonsCanvas);
            gm.homesButtonPriseText[i] = Label("Price" + i, gm.homesButton[i]);
            gm.homesButtonRentText[i] = Label("Rent" + i, gm.homesButton[i]);
            gm.upgradesButton[i] = Press("Upgrade" + i, gm.homesButton[i], () => gm.UpgradeButton(id));
            gm.homesScrolbars[i] = Add<Scrollbar>("Bar" + i, gm.homesButton[i]);
        }
        gm.lockImage = Picture("Lock").gameObject;
        gm.ArowsGO = Picture("Arrows").gameObject;
        gm.ToHomeTapArow = Picture("TapHint", null, false).gameObject;

        gm.BonusButton = Press("Bonus", null, gm.ClikBonusButton).gameObject;
        // Press takes no active flag, so the bonus button is switched off right after it is made.
        gm.BonusButton.SetActive(false);
        gm.BonusCanvas = Make("BonusPanel", null, false);
        gm.bonusCanvasText = Label("BonusText", gm.BonusCanvas);
        gm.earnButton = Press("Earn", gm.BonusCanvas);
        gm.earnOfftext = Label("NoAd", gm.BonusCanvas, "No ad to watch now").gameObject;
        Press("CloseBonus", gm.BonusCanvas, () => gm.BonusCanvas.SetActive(false));
        gm.revardCanvas = Make("RewardPanel", null, false);
        gm.reverdText = Label("RewardText", gm.revardCanvas);
        Press("TakeReward", gm.revardCanvas, gm.CloseRevardCanvas);

        gm.managersSprines = Enumerable.Range(0, 7).Select(i => Art("manager" + i)).ToArray();
        gm.emtiSprite = Art("empty");
        ManagerCanvas mc = Add<ManagerCanvas>("ManagerCanvas");
        mc.managerCanvasGO = Make("Managers", null, false);
        gm.managersAvatars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            int place = i;
            // A click calls Pause(true), shows the manager canvas and fills it for this place, in
            // that order; place is copied for the same reason as id above.
            Button avatar = Press("Manager" + i, null, () => gm.Pause(true), () => mc.managerCanvasGO.SetActive(true), () => mc.SetUPManagers(place));
            gm.managersAvatars[i] = avatar.gameObject.AddComponent<Image>();
        }
        GameObject list = Make("ManagerList", mc.managerCanvasGO);
        // The RectTransform goes on before any row is parented here, because the stub's
        // AddComponent moves only the parent link to the new transform and would leave the old
        // transform's children behind.
        mc.Holder = list.AddComponent<RectTransform>();
        mc.managers = new GameObject[20];
        mc.managersRT = new RectTransform[20];
        mc.prises = new Text[20];
        mc.names = new Text[20];
        mc.spec = new Text[20];
        mc.avatars = new Image[20];
        mc.priseImage = new Image[20];
        for (int i = 0; i < 20; i++)
        {
            int id = i;
            mc.managers[i] = Make("ManagerRow" + i, list);
            mc.managersRT[i] = mc.managers[i].AddComponent<RectTransform>();
            mc.names[i] = Label("ManagerName" + i, mc.managers[i]);
            mc.prises[i] = Label("ManagerPrice" + i, mc.managers[i]);
            mc.spec[i] = Label("ManagerSpec" + i, mc.managers[i]);
            mc.avatars[i] = Picture("ManagerAvatar" + i, mc.managers[i]);
            mc.priseImage[i] = Picture("ManagerPriceImage" + i, mc.managers[i]);
            Press("Hire" + i, mc.managers[i], () => mc.ManagerButton(id));
        }
        mc.upButton = Press("ManagersUp", mc.managerCanvasGO, () => mc.Up(true)).gameObject;
        mc.downButton = Press("ManagersDown", mc.managerCanvasGO, () => mc.Up(false)).gameObject;
        Press("CloseManagers", mc.managerCanvasGO, () => gm.Pause(false), () => mc.managerCanvasGO.SetActive(false));

        SpinWheelSetup setup = ScriptableObject.CreateInstance<SpinWheelSetup>();
        // Five prizes whose chances add up to 100 (30 + 25 + 20 + 15 + 10); the second one pays 0
        // coins.
        setup.rewardsList = new[] { Prize(100, 30), Prize(0, 25), Prize(250, 20), Prize(500, 15), Prize(1000, 10) };
        setup.speed = 2;
        setup.spinDurationMin = 1;
        setup.spinDurationMax = 3;
        RewardSpinScript spin = Add<RewardSpinScript>("WheelUI");
        RewardSpinUIHandler ui = spin.gameObject.AddComponent<RewardSpinUIHandler>();
        spin.rewardSpinUIHandler = ui;
        spin.spinWheelSetup = setup;
        ui.spinWheelBtn = Press("OpenWheel", null);
        ui.panel = Make("WheelPanel", null, false);
        GameObject wheel = Picture("Wheel", ui.panel).gameObject;
        wheel.AddComponent<RectTransform>();
        SpinWheel spinWheel = wheel.AddComponent<SpinWheel>();
        spinWheel.soundWheel = wheel.AddComponent<AudioSource>();
        spinWheel.useRandom = true;
        spinWheel.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        // The first entry is the same object as animationCurve; the second eases to 0.95 by time
        // 0.7 and reaches 1 at the end.
        spinWheel.animationCurves = new List<AnimationCurve> { spinWheel.animationCurve, new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 0.95f), new Keyframe(1, 1)) };
        spinWheel.animationCurveSound = new AnimationCurve(new Keyframe(0, 1.5f), new Keyframe(1, 0.5f));
        ui.spinBtn = Press("Spin", ui.panel);
        ui.moneyText = Label("Money", ui.panel);
        ui.popupWin = Make("WinPopup", ui.panel, false);
        ui.textTitle = Label("WinTitle", ui.popupWin);
        ui.textCount = Label("WinCount", ui.popupWin);
        ui.popupLose = Label("LosePopup", ui.panel, "No prize this time", false).gameObject;
        ui.formatTitle = new[] { "You won {0} coins!", "Prize: {0} coins" };
        ui.soundCoins = spin.gameObject.AddComponent<AudioSource>();
        Press("CloseWheel", ui.panel, ui.OnCloseClick);

        RateUsManager rate = Add<RateUsManager>("RateUsManager");
        rate.rateUsURL = "market://details?id=com.program.tycoon";
        rate.email = "support@program.example";
        rate.emailSubject = "Program feedback";
        Press("RateUs", null, gm.RateUs);
        rate.rateUsWindow = Make("RateWindow", null, false);
        Button rateNow = Press("RateNow", rate.rateUsWindow);
        // The listener is a method of a ButtonRateUs added to this same object, so that component
        // must exist before it can be registered; the next two buttons follow the same pattern.
        rateNow.onClick.AddListener(rateNow.gameObject.AddComponent<ButtonRateUs>().OnClikedRateUs);
        Button sendEmail = Press("SendEmail", rate.rateUsWindow);
        sendEmail.onClick.AddListener(sendEmail.gameObject.AddComponent<ButtonSendEmail>().OnClikedSendEmail);
        Button closeRate = Press("CloseRate", rate.rateUsWindow);
        closeRate.onClick.AddListener(closeRate.gameObject.AddComponent<ButtonClose>().OnClickedClose);
        Button showRating = Press("ShowRating", null);
        ButtonShowRatingWindows showRatingWindows = showRating.gameObject.AddComponent<ButtonShowRatingWindows>();
        showRatingWindows.text = showRating.gameObject.AddComponent<Text>();
        showRating.onClick.AddListener(showRatingWindows.OnClicked);

        // Switching root on wakes the objects one by one in the order they were parented, each
        // getting Awake then OnEnable before the next. The zero-length frame then runs Start and
        // Update without advancing any timer.
        root.SetActive(true);
        Engine.Frame(0);
    }

    // Runs one typed command: click NAME, swipe down|up, wait SECONDS, focus off|on.
    public static void Do(string command)
    {
        // The command splits at the first space only, so everything after it, spaces included, is
        // the argument; "wait 0.12" gives wait and 0.12, and a bare "click" gives an empty
        // argument.
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // Find matches only active objects, so a hidden button, a wrong name and a button
                // that is not interactable all end in "can't press".
                GameObject go = GameObject.Find(argument);
                Button button = go == null ? null : go.GetComponent<Button>();
                if (button == null || !button.interactable)
                {
                    Console.WriteLine("can't press " + argument);
                    return;
                }
                button.onClick.Invoke();
                Engine.Frame(0);
                break;
            case "swipe":
                // The finger goes down at y 800 in one frame and lifts the next frame at 600 for
                // down, or at 1000 for any other argument. Frame clears the input after each
                // frame, so each touch lasts exactly one frame.
                Engine.Touch(new Vector3(500, 800, 0), true);
                Engine.Frame(0);
                Engine.Touch(new Vector3(500, argument == "down" ? 600 : 1000, 0), false);
                Engine.Frame(0);
                break;
            case "wait":
                // Time advances in steps of at most 0.05 s; wait 0.12 runs frames of 0.05, 0.05
                // and about 0.02. The 1e-6 bound stops rounding leftovers from adding a near-empty
                // frame. Zero or a negative amount runs no frames, and text that double.Parse
                // cannot read throws out of Do.
                for (double left = double.Parse(argument, CultureInfo.InvariantCulture); left > 1e-6; left -= 0.05)
                {
                    Engine.Frame((float)Math.Min(left, 0.05));
                }
                break;
            case "focus":
                // Any argument other than on counts as losing focus.
                Engine.Focus(argument == "on");
                Engine.Frame(0);
                break;
            default:
                Console.WriteLine("commands: click NAME, swipe down|up, wait SECONDS, focus off|on, quit");
                break;
        }
    }

    // Every active object with a text, sprite, scrollbar or button, by name.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // Objects are walked in creation order, skipping any that is inactive itself or sits under
        // an inactive parent.
        foreach (GameObject go in scene.Where(go => go.activeInHierarchy))
        {
            List<string> parts = new List<string>();
            Text text = go.GetComponent<Text>();
            TextMesh textMesh = go.GetComponent<TextMesh>();
            Image image = go.GetComponent<Image>();
            Scrollbar scrollbar = go.GetComponent<Scrollbar>();
            Button button = go.GetComponent<Button>();
            if (text != null) parts.Add("\"" + text.text + "\"");
            if (textMesh != null) parts.Add("\"" + textMesh.text + "\"");
            if (image != null) parts.Add("[" + image.sprite?.name + "]");
            // Two decimals with a dot, so 0.5 prints as size 0.50.
            if (scrollbar != null) parts.Add("size " + scrollbar.size.ToString("0.00", CultureInfo.InvariantCulture));
            if (button != null) parts.Add(button.interactable ? "(press)" : "(can't press)");
            if (parts.Count > 0)
            {
                screen.AppendLine(go.name + " " + string.Join(" ", parts));
            }
        }
        return screen.ToString();
    }

    static RewardItem Prize(int count, int chance)
    {
        return new RewardItem { count = count, chance = chance };
    }
}
