// The game's three scenes, built as objects and fields only (no art): what the engine would load
// from the scene files. Buttons are named after the handler they call, with its argument if any.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Splash()
    {
        Obj("Splash").AddComponent<SplashVideo>().pelderixSplash = true;
        GameObject sound = Obj("SoundManager");
        SoundManager_Script manager = sound.AddComponent<SoundManager_Script>();
        foreach (string source in new[] { "Music", "Ambience", "Effects", "Results" })
        {
            Obj(source, sound).AddComponent<AudioSource>();
        }
        manager.mmSound = Clip("mmSound");
        manager.gpSound = Clip("gpSound");
        manager.ssSound = Clip("ssSound");
        manager.buttonClick = Clip("buttonClick");
        manager.CoinsAdded = Clip("CoinsAdded");
        manager.levelFail = Clip("levelFail");
        manager.levelComplete = Clip("levelComplete");
    }

    public static void MainMenu()
    {
        GameObject root = Obj("Menu");
        Menus_Script_Handler m = root.AddComponent<Menus_Script_Handler>();
        m.enableHints_loadingScreen = true;
        m.fb_Link = "https://www.facebook.com/";
        m.youTube_Link = "https://www.youtube.com/";
        m.twitterLink = "https://twitter.com/";
        m.gPlus_Link = "https://plus.google.com/";
        m.privacyLink = "https://example.com/privacy-policy";
        m.aboutUs_text = "A cart driving game: pick up passengers and park to drop them off.";
        m.Coins = Label("Coins", root, "");

        GameObject menu = m.main_menu_screen = Obj("MainMenuScreen", root);
        m.PlayButton = Btn(menu, m.playButton);
        m.RemoveAdsButton = Btn(menu, m.RemoveAdsButtonPressed);
        m.aboutUsButton = Btn("aboutUsDialougTrue", menu, () => m.aboutUsDialoug(true));
        Btn("settingsDialougTrue", menu, () => m.settingsDialoug(true));
        m.restore = Btn(menu, m.RestoreButtonClick);
        m.noAbout_US_MoreApps = Obj("Links", menu);
        foreach (UnityAction link in new UnityAction[] { m.rateUSButton, m.dislike, m.moreAppsButton, m.visitFacebook, m.visitYoutube, m.visitTwitter, m.visitGooglePlus, m.privacyPolicy })
        {
            Btn(m.noAbout_US_MoreApps, link);
        }
        m.inAppSheet = Obj("InAppSheet", root, false);

        GameObject levels = m.level_selection = Obj("LevelSelection", root, false);
        m.level = new GameObject[10];
        for (int i = 0; i < m.level.Length; i++)
        {
            int levelNumber = i + 1;
            m.level[i] = Btn("PlayLevel" + levelNumber, levels, () => m.PlayLevel(levelNumber));
            m.level[i].GetComponent<Button>().interactable = false;
            Obj("Lock", m.level[i]);
        }
        m.unlockAllButton = Btn(levels, m.unlockAllButtonPressed);
        m.rewardedVideoBtn = Btn(levels, m.showRewardedVideo);
        Btn(levels, m.backButton);

        GameObject drivers = m.driverSelectionScreen = Obj("DriverSelection", root, false);
        m.previousDriverBtn = Btn(drivers, m.previousDriver);
        m.nextDriverBtn = Btn(drivers, m.nextDriver);
        Btn(drivers, m.driverSelectClicked);
        Btn("driverSelectionFalse", drivers, () => m.driverSelection(false));
        m.driverSelectionObj = Obj("Drivers", root, false);
        m.drivers = new[] { Obj("Driver0", m.driverSelectionObj, false), Obj("Driver1", m.driverSelectionObj, false) };

        GameObject cars = m.carSelectionScreen = Obj("CarSelection", root, false);
        m.previousCarBtn = Btn(cars, m.previousCar);
        m.nextCarBtn = Btn(cars, m.nextCar);
        Btn(cars, m.GameStart);
        Btn(cars, m.showRewardedVideo);
        Btn(cars, m.unlockAllVehiclesPressed);
        Btn("carSelectionFalse", cars, () => m.carSelection(false));
        m.lockedIcon = Obj("LockedIcon", cars, false);
        Obj("Lock", m.lockedIcon);
        Label("Price", m.lockedIcon, "");
        Btn(m.lockedIcon, m.buyingCar);
        m.carSelectionObj = Obj("Cars", root, false);
        m.cars = new GameObject[4];
        for (int i = 0; i < m.cars.Length; i++)
        {
            m.cars[i] = Obj("Car" + i, m.carSelectionObj, false);
        }

        m.loadingScreenObject = Obj("LoadingScreen", root, false);
        Label("Hint", m.loadingScreenObject, "").gameObject.AddComponent<Hint_Populate_Data>().hint_data = new[]
        {
            "Stand still in the marked place to pick up or drop a passenger.",
            "Deliver your passengers before the timer runs out.",
            "Watch a video to unlock the next level."
        };

        m.aboutUs_Dialoug = Obj("AboutUsDialog", root, false);
        m.aboutUs_Text_UI = Label("AboutText", m.aboutUs_Dialoug, m.aboutUs_text);
        Btn("aboutUsDialougFalse", m.aboutUs_Dialoug, () => m.aboutUsDialoug(false));

        GameObject settings = m.settings_Dialoug = Obj("SettingsDialog", root, false);
        m.lowCheck = Obj("LowCheck", settings, false);
        m.mediumCheck = Obj("MediumCheck", settings, false);
        m.highCheck = Obj("HighCheck", settings);
        for (int i = 1; i <= 3; i++)
        {
            int quality = i;
            Btn("changeQuality_Settings" + quality, settings, () => m.changeQuality_Settings(quality));
        }
        m.volumeSilder_ref = Volume("FxSlider", settings, () => SoundManager_Script._instance.changeVolume());
        m.musicSilder_ref = Volume("MusicSlider", settings, () => SoundManager_Script._instance.changeMusic_Vol());
        Btn("settingsDialougFalse", settings, () => m.settingsDialoug(false));

        m.Objective = Obj("ObjectivePanel", root, false);
        Label("ObjectiveText", m.Objective, "Levels 6 and up need car 2 or a later one: buy it and choose it.");
        Btn(m.Objective, m.close_objective);

        m.consoliObj = Obj("ConsoliAds", null, false);
        ConsoliAds ads = m.consoliObj.AddComponent<ConsoliAds>();
        ads.storePackageName = "com.example.cartgame";
        ads.storeDeveloperName = "ExampleStudio";

        m.pelderixInApp = Obj("InAppPurchases").AddComponent<PELDERIXInAppPurchases>();
        m.pelderixInApp.SKUS = new[]
        {
            new PELDERIXInAppPurchases.SKU { ID = "remove_ads" },
            new PELDERIXInAppPurchases.SKU { ID = "unlock_all_levels" },
            new PELDERIXInAppPurchases.SKU { ID = "unlock_all_vehicles" }
        };
    }

    public static void Level1()
    {
        GameObject root = Obj("Gameplay");
        Gameplay_Script_Handler g = root.AddComponent<Gameplay_Script_Handler>();
        GameObject hud = Obj("HUD", root);
        g.remaining = Label("Remaining", hud, "").gameObject;
        g.total = Obj("Total", hud);
        g.timer = Label("Timer", hud, "", false).gameObject;
        g.timer.AddComponent<TimeScript>();
        g.parkingImage = Obj("ParkingBar", hud, false).AddComponent<Image>();
        g.parkingImage.fillAmount = 0f;
        g.gp_1 = Obj("Controls1", hud);
        Btn(g.gp_1, g.pause_game_play);
        g.gp_2 = Obj("Controls2", hud, false);
        g.gp_3 = Obj("Controls3", hud, false);
        g.joystick = Obj("Joystick", hud);
        Obj("JoystickBase", g.joystick);
        GameObject arrow = Obj("JoystickArrow", g.joystick);
        arrow.AddComponent<Image>().enabled = false;
        Obj("ArrowTip", arrow).AddComponent<Image>().enabled = false;
        g.rccCamera = Obj("RCCCamera", root);

        g.objective_dailoug = Obj("ObjectiveDialog", root, false);
        GameObject panel = Obj("Panel", g.objective_dailoug);
        Label("Title", panel, "Objective");
        Label("ObjectiveText", panel, "");
        Btn(panel, g.Ok_dailoug_pressed);
        g.SecDropObjective = Obj("SecondObjective", root, false);
        Label("SecondObjectiveText", g.SecDropObjective, "You have reached the second destination: find your passenger on foot.");
        Btn(g.SecDropObjective, g.SecondaryObjectiveOff);
        g.loadingScreenObject = Obj("LoadingScreen", root, false);
        g.pause_dailoug = Obj("PauseDialog", root, false);
        Btn(g.pause_dailoug, g.resume_game_play);
        Btn(g.pause_dailoug, g.restart_game_play);
        Btn(g.pause_dailoug, g.home);
        g.level_fail = Obj("LevelFail", root, false);
        Label("Title", g.level_fail, "Level Failed");
        Btn(g.level_fail, g.restart_game_play);
        Btn(g.level_fail, g.home);
        g.level_complete = Obj("LevelComplete", root, false);
        panel = Obj("Panel", g.level_complete);
        Label("Title", panel, "Level Complete");
        Text coins = Label("CoinsText", panel, "");
        coins.gameObject.AddComponent<LetterTyping>().MyText = coins;
        Btn(g.level_complete, g.next_button_pressed);
        Btn(g.level_complete, g.restart_game_play);
        Btn(g.level_complete, g.home);
        g.rate_us_dialoug = Obj("RateUsDialog", root, false);
        Btn(g.rate_us_dialoug, g.rateUSButton);
        Btn(g.rate_us_dialoug, g.dislike);
        Btn(g.rate_us_dialoug, g.not_now_rate);

        g.totalLevels = new GameObject[10];
        for (int n = 1; n <= g.totalLevels.Length; n++)
        {
            g.totalLevels[n - 1] = Level(n, g);
        }

        LevelHandler handler = Obj("LevelHandler").AddComponent<LevelHandler>();
        handler.PlayerPos = Obj("PlayerPos").transform;
        handler.Car = new GameObject[4];
        for (int i = 0; i < handler.Car.Length; i++)
        {
            GameObject car = handler.Car[i] = Obj("Cart" + i);
            Engine.Prefab(car);
            GameObject body = Obj("Body", car);
            Player("CartCollider", body);
            GameObject seat = Obj("DriverSeat", car);
            seat.tag = "driver";
            Obj("Driver0", seat, false);
            Obj("Driver1", seat, false);
        }
    }

    /// <summary>
    /// One level: a first and a second pickup group, drop triggers, the passengers, a cutscene, and a
    /// pedestrian. Levels 6, 7, 9 and 10 pick up two passengers before their one drop.
    /// </summary>
    static GameObject Level(int n, Gameplay_Script_Handler g)
    {
        GameObject level = Obj("Level" + n, null, false);
        GameObject cutscene = Obj("Cutscene", level, false);
        GameObject camera = Obj("RCCCamera", level);
        GameObject pickupDirection = Obj("PickupDirection", level);
        GameObject dropDirection = Obj("DropDirection", level, false);
        GameObject civillian = Obj("Civillian", level);
        civillian.tag = "civillian";
        for (int i = 0; i < 4; i++)
        {
            Obj("Passenger" + i, civillian, false);
        }
        GameObject first = Obj("FirstPickup", level);
        GameObject second = Obj("SecondPickup", level, false);
        bool twoPickups = n == 6 || n == 7 || n >= 9;
        GameObject drop1 = Obj("Drop1", level, false);
        GameObject drop2 = Obj("Drop2", level, false);
        GameObject pickUp1 = Obj("PickUp1", first);
        GameObject pickUp2 = Obj("PickUp2", second);
        foreach (GameObject trigger in new[] { pickUp1, pickUp2, drop1, drop2 })
        {
            trigger.AddComponent<BoxCollider>();
            PickDropTrigger t = trigger.AddComponent<PickDropTrigger>();
            t.type = trigger.name.StartsWith("PickUp") ? PickDropTrigger.Type.PickUp : PickDropTrigger.Type.Drop;
            t.Cutscene = cutscene;
            t.RCCCamera = camera;
            t.Civillian = civillian;
            t.pickup_direction = pickupDirection;
            t.drop_direction = dropDirection;
            t.first_pickup = first;
            t.second_pickup = second;
            t.objective_dailoug = g.objective_dailoug;
            t.rcc_camera = g.rccCamera;
            t.joystick_controls = g.joystick;
            t.customer_count = g.remaining;
            t.NextInstruction = "Take your passenger to the drop-off point and park there.";
            t.DropTarget = trigger == pickUp1 || twoPickups ? drop1 : drop2;
        }
        if (twoPickups)
        {
            pickUp1.GetComponent<PickDropTrigger>().NextInstruction = "Pick up the second passenger.";
        }
        if (n == 2)
        {
            Player("WalkerCollider", Obj("WalkerBody", Obj("Walker", second)));
            GameObject destination = Obj("SecondDestination", second);
            destination.AddComponent<BoxCollider>();
            destination.AddComponent<SecondDestinationOBjective>();
        }

        GameObject pedestrian = Obj("Pedestrian", level);
        pedestrian.AddComponent<BoxCollider>();
        pedestrian.AddComponent<TrafficAI>();
        pedestrian.AddComponent<Animation>();
        SWS.splineMove path = pedestrian.AddComponent<SWS.splineMove>();
        path.waypoints = new[] { Obj("Waypoint0", level).transform, Obj("Waypoint1", level).transform };
        path.waypoints[1].position = new Vector3(10, 0, 0);
        return level;
    }

    /// <summary>A collider tagged Player; its Rigidbody is on the object two levels up.</summary>
    static void Player(string name, GameObject parent)
    {
        GameObject collider = Obj(name, parent);
        collider.tag = "Player";
        collider.AddComponent<BoxCollider>();
        parent.transform.parent.gameObject.AddComponent<Rigidbody>();
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Btn(GameObject parent, UnityAction onClick)
    {
        return Btn(onClick.Method.Name, parent, onClick);
    }

    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject button = Obj(name, parent);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        return button;
    }

    static Slider Volume(string name, GameObject parent, UnityAction changed)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        slider.value = 1f;
        slider.onValueChanged.AddListener(value => changed());
        return slider;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
