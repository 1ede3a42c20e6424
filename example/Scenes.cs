/*
 * Builds each scene in code, and Register maps build indexes and names to those builders for
 * Engine.Play and scene loads. The builders create objects through Make, Add and Label and write
 * references to them into the public fields of the game's components; most screens, dialogues,
 * cars and levels start inactive. Engine.Load runs a builder with activation refreshes held back,
 * so Awake and OnEnable reach a new scene's behaviours only after the whole scene exists, and only
 * for objects that are active by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// What the game's scenes hold, built in code: the game's own components with their inspector
/// values and the child structure and names the scripts read. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, "Splash", Splash);
        Engine.AddScene(1, "Main_Menu", MainMenu);
        Engine.AddScene(2, "Level1", Level1);
        // A negative index stores only the name, so AdsDemo can be loaded by name but no build
        // index leads to it.
        Engine.AddScene(-1, "AdsDemo", AdsDemo);
    }

    /// <summary>
    /// The GameObject constructor adds the listed components, and RectTransform in the list
    /// replaces the plain Transform. Setting the parent moves the object from the roots to that
    /// parent's children. SetActive comes last; during a scene build it only records the flag, and
    /// Load's refresh then decides from it whether Awake and OnEnable run.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Shorthand for an object holding one component of type T; it returns that component rather
    /// than the object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Make(name, parent, active, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Sets the text after the object is made, so an inactive label still holds its text for later.
    /// </summary>
    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Gives a bare asset object that has only a name; show and Format print it by that name.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    static void Splash()
    {
        Add<SplashVideo>("Splash");
    }

    static void AdsDemo()
    {
        Add<GoogleMobileAdsDemoScript>("AdsDemo");
    }

    static void MainMenu()
    {
        GameObject manager = Make("MenuManager");
        Menus_Script_Handler menu = manager.AddComponent<Menus_Script_Handler>();
        VehicleSelection garage = manager.AddComponent<VehicleSelection>();
        // VehicleSelection shares the manager object with Menus_Script_Handler and is handed a
        // reference to it.
        garage.Menus_Script = menu;
        // Starts disabled: the engine still sends Awake once the object is active, but no Start,
        // Update or OnEnable until something enables it.
        garage.enabled = false;
        InAppResults results = manager.AddComponent<InAppResults>();
        IAPPlugin billing = manager.AddComponent<IAPPlugin>();
        billing.onPurchaseSuccess = new MyEvents();
        // The purchase event is created here and InAppResults.onSuccess is subscribed to it, so
        // whatever IAPPlugin raises through onPurchaseSuccess reaches InAppResults on the same
        // object.
        billing.onPurchaseSuccess.AddListener(results.onSuccess);

        SoundManager_Script sound = Add<SoundManager_Script>("SoundManager");
        // Five child AudioSources, in this order, under the SoundManager object.
        foreach (string source in new[] { "Music", "Ambience", "Effects", "Jingles", "Rain" })
            Add<AudioSource>(source, sound.gameObject);
        sound.mmSound = Art<AudioClip>("MenuMusic");
        sound.gpSound = Art<AudioClip>("RaceMusic");
        sound.gpSound_2 = Art<AudioClip>("RaceMusic2");
        sound.buttonClick = Art<AudioClip>("ButtonClick");
        sound.levelFail = Art<AudioClip>("LevelFail");
        sound.levelComplete = Art<AudioClip>("LevelComplete");
        sound.dingSound = Art<AudioClip>("Ding");
        sound.engineSound = Art<AudioClip>("Engine");
        sound.slidingsound = Art<AudioClip>("Slide");
        sound.countdown = Art<AudioClip>("CountDown");
        sound.deathsound = Art<AudioClip>("Death");
        sound.rainSound = Art<AudioClip>("Rain");
        sound.cashCollectSound = Art<AudioClip>("Cash");
        sound.characterSound = Art<AudioClip>("CharacterSelect");
        sound.startEngine = Art<AudioClip>("StartEngine");
        sound.startRace = Art<AudioClip>("StartRace");

        GameObject canvas = Make("Canvas");
        GameObject main = Make("MainMenuScreen", canvas);
        // Both scripts hold the same screen object, and several later fields are shared the same
        // way (level selection, vehicle selection, loading screen, garage).
        menu.main_menu_screen = garage.main_menu_screen = main;
        menu.PlayButton = Make("PlayButton", main, true, typeof(Button));
        menu.privacyButton = Make("PrivacyButton", main, true, typeof(Image), typeof(Button));
        menu.currentPrivacyLink = "https://studio.example/privacy";
        menu.RemoveAdsButton = Make("RemoveAds", main, true, typeof(Button));
        menu.restore = Make("RestoreButton", main, true, typeof(Button));
        // The XP counters start as "   0", with leading spaces, until a script writes them.
        menu.XPText = Label("XP", main, "   0");
        // A separate object from RemoveAds above, placed directly on the canvas and stored in no
        // field; the trailing underscore keeps the two apart for name lookups such as
        // Program.Find.
        Make("RemoveAds_", canvas, true, typeof(Button));

        // These screens start inactive, so their children, though active themselves, are inactive
        // in the hierarchy until the screen is switched on.
        menu.modeScreen = Make("ModeScreen", canvas, false);
        menu.multiplayerCardLock = Make("MultiplayerLock", menu.modeScreen);
        menu.modeunlockDilague = Label("ModeLockNotice", menu.modeScreen, "Unlock two levels to race", false).gameObject;
        menu.DifficultiScreen = Make("DifficultyScreen", canvas, false);
        menu.worldScreen = Make("WorldScreen", canvas, false);

        menu.level_selection = garage.levelselection = Make("LevelSelection", canvas, false);
        menu.levelParent = Make("LevelParent", menu.level_selection, true, typeof(RectTransform));
        // Makes buttons Level1 to Level10 under LevelParent, each with an active child named
        // "Lock". Because every lock has the same name, Program.Find("Lock") gives the first one
        // in hierarchy order, Level1's, whenever it is active.
        for (int i = 1; i <= 10; i++)
            Make("Lock", Make("Level" + i, menu.levelParent, true, typeof(Button)));
        menu.unlockAllButton = Make("UnlockAllLevels", menu.level_selection, true, typeof(Button));
        menu.rewardedAdsButton = Make("UnlockLevelByVideo", menu.level_selection, true, typeof(Button));

        menu.vehicleSelection = garage.truckselection = Make("VehicleSelectionScreen", canvas, false);
        GameObject vs = menu.vehicleSelection;
        garage.left = Make("LeftArrow", vs, true, typeof(Button));
        garage.right = Make("RightArrow", vs, true, typeof(Button));
        garage.XPText = menu.XPText_garage = Label("GarageXP", vs, "   0");
        garage.currentBus_name = Label("CarName", vs, "");
        garage.Lockeddialoge = Make("LockedPanel", vs);
        garage.buyText = Label("Price", garage.Lockeddialoge, "");
        garage.selectButton = Make("SelectButton", vs, true, typeof(Button));
        garage.notEnoughCash = Label("NotEnoughCash", vs, "Not enough XP", false).gameObject;
        garage.unlockButton_cars = Make("UnlockAllCars", vs, true, typeof(Button));
        garage.Strength = Add<Image>("Strength", vs);
        garage.Speed = Add<Image>("Speed", vs);
        garage.Handling = Add<Image>("Handling", vs);
        garage.Acceleration = Add<Image>("Acceleration", vs);
        // The four stat bars start empty (fill 0).
        foreach (Image bar in new[] { garage.Strength, garage.Speed, garage.Handling, garage.Acceleration })
            bar.fillAmount = 0;

        garage.characterSelectScreen = Make("CharacterSelectScreen", canvas, false);
        OpponentSelect opponent = garage.characterSelectScreen.AddComponent<OpponentSelect>();
        opponent.lastSprite = Add<Image>("Opponent", garage.characterSelectScreen);
        // Three named sprites, in the order red, blue, green.
        opponent.selectedOpponent = new[] { Art<Sprite>("OpponentRed"), Art<Sprite>("OpponentBlue"), Art<Sprite>("OpponentGreen") };

        menu.loadingScreenObject = garage.Loading = Make("LoadingScreen", canvas, false);

        menu.settings_Dialoug = Make("SettingsDialogue", canvas, false);
        menu.lowButton = Make("Low", menu.settings_Dialoug, true, typeof(Button));
        menu.mediumButton = Make("Medium", menu.settings_Dialoug, true, typeof(Button));
        menu.highButton = Make("High", menu.settings_Dialoug, true, typeof(Button));
        // Each quality preset button gets an inactive child named "Selected".
        foreach (GameObject preset in new[] { menu.lowButton, menu.mediumButton, menu.highButton })
            Make("Selected", preset, false);
        menu.volumeSilder_ref = Add<Slider>("VolumeSlider", menu.settings_Dialoug);
        menu.musicSilder_ref = Add<Slider>("MusicSlider", menu.settings_Dialoug);
        // The listeners ignore the slider value and read SoundManager_Script._instance only when a
        // value changes, so that static must be set by the time a slider moves.
        menu.volumeSilder_ref.onValueChanged.AddListener(v => SoundManager_Script._instance.changeVolume());
        menu.musicSilder_ref.onValueChanged.AddListener(v => SoundManager_Script._instance.changeMusic_Vol());

        menu.Store_Dialoug = Make("StoreDialogue", canvas, false);
        menu.removeadsButton_Inapp = Add<Button>("BuyRemoveAds", menu.Store_Dialoug);
        menu.careerlevelButton_Inapp = Add<Button>("BuyAllLevels", menu.Store_Dialoug);
        // Parented under the store dialogue but stored on VehicleSelection rather than on the menu
        // script.
        garage.unlockButton_cars_Inapp = Add<Button>("BuyAllCars", menu.Store_Dialoug);
        menu.doubletimeButton_Inapp = Add<Button>("BuyDoubleTime", menu.Store_Dialoug);
        menu.removedamageButton_Inapp = Add<Button>("BuyRemoveDamage", menu.Store_Dialoug);
        menu.everythingButton_Inapp = Add<Button>("BuyEverything", menu.Store_Dialoug);

        menu.exit = Label("ExitDialogue", canvas, "Do you want to exit?", false).gameObject;
        menu.rateusdialogue = Label("RateUsDialogue", canvas, "Rate us", false).gameObject;
        menu.unlocklevel_Dialogue = Label("UnlockLevelsOffer", canvas, "Unlock all levels", false).gameObject;
        menu.unlockBus_Dialogue = Label("UnlockCarsOffer", canvas, "Unlock all cars", false).gameObject;
        menu.unlockeverthing_Dialogue = Label("UnlockEverythingOffer", canvas, "Unlock everything", false).gameObject;

        // The two href names in the text, privacy and terms, match the hyperlinkName entries that
        // HrefManager on the same object holds; the `link` command passes such a name to
        // onHrefClick.
        TextPic privacy = Add<TextPic>("PrivacyText", canvas);
        privacy.text = "Read our <a href=privacy>privacy policy</a> and <a href=terms>terms</a>";
        HrefManager links = privacy.gameObject.AddComponent<HrefManager>();
        links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "privacy", hyperlinkURL = "https://studio.example/privacy" });
        links.hyperLinkDetails.Add(new HyperLinkDetails { hyperlinkName = "terms", hyperlinkURL = "https://studio.example/terms" });

        // The garage is a root of its own, outside the canvas, and starts inactive.
        menu.garage = garage.garage = Make("Garage", null, false);
        string[] names = { "City Cruiser", "Road Runner", "Desert Hawk", "Snow Wolf", "Thunder GT", "Titan X" };
        // One row per car, in the order strength, speed, handling, acceleration, as assigned
        // below; car 4 (Thunder GT) gets .7, .8, .7 and .8.
        float[][] stats = { new[] { .3f, .4f, .5f, .3f }, new[] { .4f, .5f, .5f, .4f }, new[] { .5f, .6f, .4f, .5f },
            new[] { .6f, .6f, .6f, .6f }, new[] { .7f, .8f, .7f, .8f }, new[] { .9f, .9f, .8f, 1f } };
        garage.cars = new GameObject[6];
        garage.states = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Only GarageCar0 starts active; the other five start hidden.
            garage.cars[i] = Make("GarageCar" + i, garage.garage, i == 0);
            StatesHandler s = garage.cars[i].AddComponent<StatesHandler>();
            s.sterngth = stats[i][0];
            s.speed = stats[i][1];
            s.handling = stats[i][2];
            s.accelaration = stats[i][3];
            // states holds the same objects as cars, index for index.
            garage.states[i] = garage.cars[i];
        }
        garage.busNames = names;
        // One value per car, in step with busNames and cars: index 3, Snow Wolf, gets 9000, and
        // index 0 gets 0.
        garage.xps = new[] { 0, 3000, 6000, 9000, 12000, 15000 };
        garage.Menus_Script = menu;
    }

    static void Level1()
    {
        Gameplay_Script_Handler gp = Add<Gameplay_Script_Handler>("GameplayManager");
        // Ten values, rising by 10 from 60 to 150.
        gp.timeAllow = new[] { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };

        GameObject cameraRoot = Make("RCCCamera", null, false, typeof(RCC_Camera));
        // Builds the chain RCCCamera/Pivot/MainCamera. gp.rccCamera holds the inner object with
        // the Camera, while the levels and the finish line get the inactive RCCCamera root.
        gp.rccCamera = Make("MainCamera", Make("Pivot", cameraRoot), true, typeof(Camera));

        GameObject rival = Make("Rival", null, false, typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(EnemyHit), typeof(DistanceCovered));
        rival.tag = "Enemy";
        // The Enemy tag is on the rival root and on its nested collider object.
        Make("RivalCollider", Make("Body", rival), true, typeof(Collider)).tag = "Enemy";

        gp.VehicleNo = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Six player cars, matching the six garage cars, each inactive and tagged Player on
            // the root and on its collider child.
            GameObject car = Make("Car" + i, null, false, typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(PlayerHit), typeof(DistanceCovered));
            car.tag = "Player";
            car.GetComponent<PlayerHit>().damageRate = 0.25f;
            Make("PlayerCollider", Make("Body", car), true, typeof(Collider)).tag = "Player";
            TSAntiRollBar bar = car.AddComponent<TSAntiRollBar>();
            bar.wheel1 = Add<TSSimpleCar_Wheel>("FrontLeftWheel", car);
            bar.wheel2 = Add<TSSimpleCar_Wheel>("FrontRightWheel", car);
            bar.wheel1.compression = 0.3f;
            // The two wheels start unequally compressed, 0.3 and 0.1.
            bar.wheel2.compression = 0.1f;
            Make("Lights", car);
            Make("DamageEffect", car, false);
            gp.VehicleNo[i] = car;
        }

        GameObject canvas = Make("Canvas");
        gp.primary_Canvas = canvas;
        gp.loadingScreenObject = Make("Loading", canvas, false);
        gp.gp_1 = Make("PauseButton", canvas, true, typeof(Button));
        gp.gp_2 = Make("CameraButton", canvas, true, typeof(Button));
        gp.gp_3 = Make("ResetButton", canvas, true, typeof(Button));
        gp.engineButton = Make("EngineButton", canvas, false, typeof(Button));
        gp.rccControls = Make("RCCControls", canvas, false);
        // Of the three control-mode buttons under RCCCanvas, only the tilt button starts active.
        gp.RccCanvas = Make("RCCCanvas", canvas, true, typeof(RCC_MobileButtons));
        gp.arrowButton = Make("ArrowsButton", gp.RccCanvas, false, typeof(Button));
        gp.tiltButton = Make("TiltButton", gp.RccCanvas, true, typeof(Button));
        gp.steeringButton = Make("SteeringButton", gp.RccCanvas, false, typeof(Button));

        gp.timeBar = Make("TimeBar", canvas, false);
        TimeScript timer = Make("Timer", gp.timeBar, true, typeof(Text), typeof(TimeScript)).GetComponent<TimeScript>();
        // TimerText is the Text on the Timer object itself, which sits under the inactive TimeBar.
        timer.TimerText = timer.GetComponent<Text>();

        gp.healthFiller = Add<Image>("Health", Make("HealthBar", canvas, false));
        GameObject distance = Make("DistanceBars", canvas, false);
        gp.player_DistanceFiller = Add<Image>("PlayerDistance", distance);
        gp.enemy_DistanceFiller = Add<Image>("RivalDistance", distance);
        // The chained assignment sets both distance fills to 0.
        gp.player_DistanceFiller.fillAmount = gp.enemy_DistanceFiller.fillAmount = 0;
        // Bare transforms used as the distance icons; the checkpoint at the end receives them.
        Transform playerIcon = Make("PlayerIcon", distance).transform;
        Transform rivalIcon = Make("RivalIcon", distance).transform;

        gp.EnameyHealth = Make("RivalHealth", canvas, false);
        gp.Enemy_healthFiller = Add<Image>("RivalHealthBar", gp.EnameyHealth);
        EnemyHit ram = rival.GetComponent<EnemyHit>();
        // The rival's EnemyHit gets the same health-bar image object that the gameplay manager
        // holds as Enemy_healthFiller.
        ram.health = gp.Enemy_healthFiller.gameObject;
        ram.enemy_damageRate = 0.25f;

        gp.countDown = Make("CountDown", canvas, false);
        // Inactive labels CountDown3, CountDown2 and CountDown1 showing "3", "2" and "1", in that
        // child order.
        foreach (string n in new[] { "3", "2", "1" })
            Label("CountDown" + n, gp.countDown, n, false);

        gp.objective_dailoug = Make("ObjectiveDialogue", canvas, false);
        gp.objectives = Label("Objective", gp.objective_dailoug, "");
        gp.pause_dailoug = Label("PauseDialogue", canvas, "Paused", false).gameObject;
        // Both rewarded-video offers are built by VideoOffer.
        gp.RewardedVideoDialogue = VideoOffer("HitVideoOffer", canvas, "Watch a video to repair your car");
        gp.RewardedVideoDialogue_timeover = VideoOffer("TimeOverVideoOffer", canvas, "Watch a video for more time");
        gp.timerFiller_sprite = Add<Image>("TimerFiller", canvas);
        gp.rate_us_dialoug = Label("RateUsDialogue", canvas, "Enjoying the game? Rate us", false).gameObject;

        gp.level_fail = Label("LevelFailed", canvas, "Level failed", false).gameObject;
        gp.hitReason = Label("HitReason", gp.level_fail, "Your car is wrecked", false).gameObject;
        gp.timeoverReason = Label("TimeOverReason", gp.level_fail, "Time is over", false).gameObject;
        gp.secondReason = Label("SecondReason", gp.level_fail, "The rival finished first", false).gameObject;

        // The level-complete canvas is a root of its own with bannerActiveScript and starts
        // inactive; its LevelComplete and XP children are active themselves.
        gp.level_complete_canvas = Make("LevelCompleteCanvas", null, false, typeof(bannerActiveScript));
        gp.level_complete = Label("LevelComplete", gp.level_complete_canvas, "Level complete").gameObject;
        gp.rank_first_image = Label("RankFirst", gp.level_complete_canvas, "1st", false).gameObject;
        gp.rank_second_image = Label("RankSecond", gp.level_complete_canvas, "2nd", false).gameObject;
        gp.Xptext = Label("XP", gp.level_complete_canvas, "");
        gp.watchVideo_reward_doublexp = Make("DoubleXpButton", gp.level_complete_canvas, false, typeof(Button));
        // The same double-XP object, stored both as a GameObject and through its Button component.
        gp.watchVideo_reward = gp.watchVideo_reward_doublexp.GetComponent<Button>();
        gp.stars = gp.level_complete_canvas.AddComponent<starFxController>();
        // Three inactive star objects, Star1 to Star3, handed to starFxController.
        gp.stars.stars = new[] { Make("Star1", gp.level_complete_canvas, false), Make("Star2", gp.level_complete_canvas, false), Make("Star3", gp.level_complete_canvas, false) };

        gp.tsspawner = Add<TSTrafficSpawner>("Traffic");
        gp.forestSkybox = Art<Material>("ForestSky");
        gp.desertSkybox = Art<Material>("DesertSky");
        gp.snowSkybox = Art<Material>("SnowSky");
        // One inactive light per setting (forest, desert, snow), each a root object, alongside the
        // matching skybox and fog colour.
        gp.forestlight = Add<Light>("ForestLight", null, false);
        gp.desertlight = Add<Light>("DesertLight", null, false);
        gp.snowlight = Add<Light>("SnowLight", null, false);
        gp.fogcolor_forest = new Color(0.4f, 0.6f, 0.4f, 1);
        gp.fogcolor_desert = new Color(0.9f, 0.8f, 0.5f, 1);
        gp.fogcolor_snow = new Color(0.9f, 0.9f, 1f, 1);

        GameObject levels = Make("Levels", null, false);
        gp.totalLevels_Parent = levels;
        // Twelve levels, Level0 to Level11, all inactive under the inactive Levels root.
        for (int i = 0; i <= 11; i++)
        {
            LevelViewModel_Handler level = Add<LevelViewModel_Handler>("Level" + i, levels, false);
            level.objectiveText = "Reach the finish line before the rival";
            level.secObjective = new[] { "Do not wreck your car" };
            // Only Level2 is marked as containing a cutscene.
            level.containsCutScene = i == 2;
            level.rccCam = cameraRoot;
            level.spawnPos = Make("SpawnPoint", level.gameObject).transform;
            // Each level is 100 units further along z, with the rival 4 units to the side: Level3
            // spawns at (0,0,300) and its rival at (4,0,300).
            level.spawnPos.position = new Vector3(0, 0, i * 100);
            level.spawnPos_opponent = Make("RivalSpawnPoint", level.gameObject).transform;
            level.spawnPos_opponent.position = new Vector3(4, 0, i * 100);
            level.opponentPlayer = rival;
            level.opponentPlayer_health = gp.EnameyHealth;
            level.path = Make("Path", level.gameObject, false);
            // Three inactive tree sets per level, in the order forest, desert, snow.
            level.trees = new[] { Make("ForestTrees", level.gameObject, false), Make("DesertTrees", level.gameObject, false), Make("SnowTrees", level.gameObject, false) };
        }

        FinishLineScript finish = Add<FinishLineScript>("FinishLine");
        finish.rcccamera = cameraRoot;
        DistanceCalculate checkpoint = Add<DistanceCalculate>("Checkpoint");
        checkpoint.percentage_complete = 0.5f;
        checkpoint.playericon = playerIcon;
        checkpoint.enemyicon = rivalIcon;
        Add<LevelfailTriger>("FailZone");
        Add<TurnCameras>("CameraZone");
        // Tagged with the lowercase "hurdle", a different tag from Player and Enemy.
        Make("Hurdle", null, true, typeof(Collider)).tag = "hurdle";

        WaterFall_Texture water = Add<WaterFall_Texture>("WaterFall");
        water.speed = 0.5f;
        water.gameObject.AddComponent<MeshRenderer>().sharedMaterials = new[] { Art<Material>("Water") };
        Add<rotatingyaxis>("Windmill");
        MeshRenderer stone = Add<MeshRenderer>("SideStone");
        stone.sharedMaterials = new[] { Art<Material>("Stone") };
        // One single-material array per setting, alongside the stone's starting material.
        SideStoneMatChange stones = stone.gameObject.AddComponent<SideStoneMatChange>();
        stones.forest = new[] { Art<Material>("MossStone") };
        stones.desert = new[] { Art<Material>("SandStone") };
        stones.snow = new[] { Art<Material>("SnowStone") };
        GameObject walker = Make("Pedestrian", null, true, typeof(Rigidbody), typeof(Animator), typeof(TSTrafficAI), typeof(PedestrianController));
        // The pedestrian is an active root object carrying traffic AI, with steering 0.2.
        walker.GetComponent<TSTrafficAI>().steering = 0.2f;
    }

    /// <summary>A rewarded-video offer with its own countdown text directly inside, so the countdown's end hides the offer.</summary>
    static GameObject VideoOffer(string name, GameObject canvas, string text)
    {
        GameObject offer = Label(name, canvas, text, false).gameObject;
        // The countdown child is active itself but hidden in the hierarchy until the offer is
        // shown, and it starts from 10.
        RewardTimer timer = Make("Countdown", offer, true, typeof(Text), typeof(RewardTimer)).GetComponent<RewardTimer>();
        timer.TimerText = timer.GetComponent<Text>();
        timer.TimerVal = 10;
        return offer;
    }
}
