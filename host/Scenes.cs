/*
 * Builds the three scenes in code and registers each builder with Engine under its scene path, so
 * Register must run before any LoadScene. Each builder makes an inactive root, hangs components
 * beneath it with the Ui helpers, wires fields and button listeners, and only then activates the
 * root so Awake and OnEnable see the wiring. Two static fields carry state across loads: the
 * managers root, which is marked DontDestroyOnLoad and built once from the splash, and the road
 * prefabs, built on the first game load and handed to each new ObjectFactory. Button object names
 * are what Commands.Tap matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The three scenes, built in code from the scripts' own classes as the engine would load them.
/// Each scene's root is built inactive and activated at the end, so Awake sees wired fields;
/// screens start inactive.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The managers root, built on the first splash load and reused by later ones.
    /// </summary>
    private static GameObject s_Managers;
    /// <summary>
    /// The road prefabs; every game load's ObjectFactory receives this same array.
    /// </summary>
    private static GameObject[] s_Prefabs;

    /// <summary>
    /// Maps each scene path to the builder that Engine calls when that path is loaded; LoadScene on
    /// an unregistered path has no builder here.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Scenes/Splash", BuildSplash);
        Engine.RegisterScene("Scenes/MainMenu", BuildMenu);
        Engine.RegisterScene("Scenes/Game", BuildGame);
    }

    /// <summary>
    /// The root starts inactive so nothing added under it wakes early; every builder ends with
    /// SetActive(true) once its fields are wired.
    /// </summary>
    private static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// Screens are built hidden and stay so until something activates them, for example
    /// BaseUI.FadeIn.
    /// </summary>
    private static T Screen<T>(Transform parent, string name) where T : Component
    {
        T screen = Ui.Add<T>(parent, name);
        screen.gameObject.SetActive(false);
        return screen;
    }

    /// <summary>
    /// Reads Data/file next to the running program and overwrites the target's serialized fields
    /// with it; fields absent from the JSON keep their current values, and a missing file makes
    /// File.ReadAllText throw.
    /// </summary>
    private static void Load(Object target, string file)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)), target);
    }

    private static void BuildSplash()
    {
        // The managers live through every load; reloading the splash keeps the ones alive.
        if (s_Managers == null)
        {
            s_Managers = BuildManagers();
        }
        GameObject root = Root("Splash");
        root.AddComponent<Splash>();
        root.SetActive(true);
    }

    private static GameObject BuildManagers()
    {
        GameObject root = Root("Managers");
        // Keeps the managers across scene loads, which is what lets s_Managers be reused by the
        // splash builder.
        Object.DontDestroyOnLoad(root);
        // Profile comes first: its Start loads the saves that the others' Start reads.
        root.AddComponent<Profile>();
        // DataManager takes all its values from JSON, while DailyMissionManager first gets its
        // empty UI fields filled and then has the JSON laid over them.
        Load(root.AddComponent<DataManager>(), "DataManager.json");
        Load(Ui.Fill(root.AddComponent<DailyMissionManager>()), "DailyMissionManager.json");
        EnergyManager energy = root.AddComponent<EnergyManager>();
        energy.notificationTitle = "Energy full";
        energy.notificationMessage = "Your energy is full again. Time to race!";
        SoundManager sound = root.AddComponent<SoundManager>();
        // One Sound for every SoundType value, each with a blank clip named after its type.
        sound.sounds = Array.ConvertAll((SoundType[])Enum.GetValues(typeof(SoundType)), s => new Sound { type = s, clip = new AudioClip { name = s.ToString() } });
        root.AddComponent<GAManager>();
        root.AddComponent<FBAnalytics>();
        root.AddComponent<FBRemoteConfigs>();
        root.AddComponent<FirebaseManager>();
        root.AddComponent<FacebookManager>();
        root.AddComponent<PlayerProgress>();
        BuildResources(root.AddComponent<ResourcesManager>());
        // The loading screen sits under the managers, so it survives loads; it is filled before
        // SceneLoader gets it.
        root.AddComponent<SceneLoader>().loading = Ui.Fill(Ui.Add<Loading>(root.transform, "Loading"));
        BuildPopups(Ui.Child(root.transform, "PopupManager"));
        // Activating here wakes every manager at once, after all of them are added and wired.
        root.SetActive(true);
        return root;
    }

    private static Sprite[] Sprites(string name, int count)
    {
        // new int[count] only sets the length, so Sprites("bullet", 10) gives ten sprites all
        // named "bullet".
        return Array.ConvertAll(new int[count], i => new Sprite { name = name });
    }

    private static void BuildResources(ResourcesManager res)
    {
        // Eight colour-button entries and four warning sprites; any other fillable array field
        // stays empty because no size is named for it.
        Ui.Fill(res, ("colorsButton", 8), ("spriteWarnings", 4));
        // By BulletType and by VehicleType, ten levels each.
        res.bulletTextures = Array.ConvertAll(new int[4], i => new ResourcesManager.LevelSprites { sprites = Sprites("bullet", 10) });
        res.vehicleArmorTextures = Array.ConvertAll(new int[6], i => new ResourcesManager.LevelSprites { sprites = Sprites("armor", 10) });
        res.stageTextures = Array.ConvertAll(new int[6], i => new ResourcesManager.StageTexture
        {
            gate = new Sprite { name = "gate" },
            obstacleMain = new Texture { name = "obstacleMain" },
            obstacleWarning = new Texture { name = "obstacleWarning" },
        });
        // One prefab per VehicleType value, in enum order.
        res.prefabVehicles = Array.ConvertAll((VehicleType[])Enum.GetValues(typeof(VehicleType)), VehiclePrefab);
    }

    /// <summary>A garage car; its weapons are labelled objects, the armour entry is the body.</summary>
    private static GameObject VehiclePrefab(VehicleType type)
    {
        GameObject prefab = Engine.CreatePrefab(type.ToString());
        Vehicle vehicle = prefab.AddComponent<Vehicle>();
        vehicle.type = type;
        vehicle.body = Ui.Add<SpriteRenderer>(prefab.transform, "Body");
        vehicle.colorSprites = Sprites("body", 8);
        vehicle.weapons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            WeaponType weapon = (WeaponType)i;
            // Armor reuses the body object, so that entry is the body itself; the other three
            // weapon types each get a child named after the type.
            vehicle.weapons[i] = weapon == WeaponType.Armor ? vehicle.body.gameObject : Ui.Child(prefab.transform, weapon.ToString());
            // Each weapon object, the body included, carries a Text with the weapon's name so
            // Commands.Show lists it.
            vehicle.weapons[i].AddComponent<Text>().text = weapon.ToString();
        }
        return prefab;
    }

    private static void BuildPopups(GameObject go)
    {
        go.AddComponent<Canvas>();
        PopupManager popups = go.AddComponent<PopupManager>();
        Transform t = go.transform;

        // The top bar's three buy buttons call its own handlers; Fill then creates whatever UI
        // fields are still empty.
        TopBar bar = Screen<TopBar>(t, "TopBar");
        bar.btnEnergy = Ui.Button(bar.transform, "BuyEnergy", bar.BtnBuyEnergy);
        bar.btnCoin = Ui.Button(bar.transform, "BuyCoin", bar.BtnBuyCoin);
        bar.btnGem = Ui.Button(bar.transform, "BuyGem", bar.BtnBuyGem);
        bar.prefabCoin = Engine.CreatePrefab("CoinIcon");
        bar.prefabGem = Engine.CreatePrefab("GemIcon");
        bar.prefabEnergy = Engine.CreatePrefab("EnergyIcon");
        bar.fxCoin = Engine.CreatePrefab("CoinFx");
        bar.fxGem = Engine.CreatePrefab("GemFx");
        bar.fxEnergy = Engine.CreatePrefab("EnergyFx");
        Ui.Fill(bar);

        UIBuyCoin buyCoin = Screen<UIBuyCoin>(t, "BuyCoin");
        // Each pack gets an amount and a price: PACK1 is 200 coins for 2, PACK2 600 for 5, PACK3
        // 1500 for 10.
        buyCoin.packCoins = new[] { Coins(buyCoin.transform, "PACK1", 200, 2), Coins(buyCoin.transform, "PACK2", 600, 5), Coins(buyCoin.transform, "PACK3", 1500, 10) };
        // Several popups have a button named OK, and Commands.Tap takes the first active one it
        // finds, so a path suffix such as "BuyCoin/OK" picks the right one.
        Ui.Button(buyCoin.transform, "OK", buyCoin.BtnOK);

        UIBuyEnergy buyEnergy = Screen<UIBuyEnergy>(t, "BuyEnergy");
        // PACK1 is 1 energy for 2, PACK2 is 5 energy for 8.
        buyEnergy.packs = new[] { Energy(buyEnergy.transform, "PACK1", 1, 2), Energy(buyEnergy.transform, "PACK2", 5, 8) };
        Ui.Button(buyEnergy.transform, "OK", buyEnergy.BtnOK);

        // The gem popup is a UIShop with six rows, built like the Shop popup below.
        UIShop buyGem = Ui.Fill(Screen<UIShop>(t, "BuyGem"), ("rows", 6));
        Ui.Button(buyGem.transform, "OK", buyGem.BtnOK);

        // PopupManager reaches the notification and the shop through these fields; the coin,
        // energy and gem popups are only its children.
        popups.uiNotification = Ui.Fill(Screen<UINotification>(t, "Notification"));
        Ui.Button(popups.uiNotification.transform, "OK", popups.uiNotification.BtnOK);

        popups.shop = Ui.Fill(Screen<UIShop>(t, "Shop"), ("rows", 6));
        Ui.Button(popups.shop.transform, "OK", popups.shop.BtnOK);
    }

    /// <summary>A pack row of a buy popup; its Buy button is wired by the pack itself.</summary>
    private static T Pack<T>(Transform parent, string name) where T : Component
    {
        T pack = Ui.Add<T>(parent, name);
        // The row's object carries a UIAnimationElement before Fill runs.
        pack.gameObject.AddComponent<UIAnimationElement>();
        return Ui.Fill(pack);
    }

    private static UIPackCoin Coins(Transform parent, string name, int amount, int price)
    {
        UIPackCoin pack = Pack<UIPackCoin>(parent, name);
        // Amount and price are plain ints that Fill leaves untouched, so they are set afterwards.
        pack.amount = amount;
        pack.price = price;
        return pack;
    }

    private static UIPackEnergy Energy(Transform parent, string name, int amount, int price)
    {
        UIPackEnergy pack = Pack<UIPackEnergy>(parent, name);
        pack.amount = amount;
        pack.price = price;
        return pack;
    }

    private static Camera MainCamera(Transform parent, float size)
    {
        Camera camera = Ui.Add<Camera>(parent, "MainCamera");
        // The tag lets Camera.main find this camera; Bullet.Init reads its orthographicSize, so a
        // game bullet leaves its bounds at 8 + 2 = 10 units.
        camera.tag = "MainCamera";
        camera.orthographicSize = size;
        // Ten units back from the z = 0 plane where the car and road objects sit.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        return camera;
    }

    private static void BuildMenu()
    {
        GameObject root = Root("Scene");
        Transform t = root.transform;
        MainCamera(t, 5f);
        UIBackground background = Ui.Add<UIBackground>(t, "UIBackground");
        // A single background, UpgradeCar, hidden at the start.
        background.backgrounds = new[] { Ui.Child(background.transform, "UpgradeCar") };
        background.backgrounds[0].SetActive(false);
        Ui.Add<TutorialManager>(t, "TutorialManager");

        GameObject menu = Ui.Child(t, "MainMenuManager");
        menu.AddComponent<MainMenuManager>();
        Transform m = menu.transform;

        UIMainMenu main = Screen<UIMainMenu>(m, "MainMenu");
        Ui.Button(main.transform, "Play", main.BtnPlay);
        Ui.Button(main.transform, "Garage", main.BtnGarage);
        Ui.Button(main.transform, "Missions", main.BtnMissions);
        // These look up FacebookManager.Instance when tapped, not when the scene is built.
        Ui.Button(main.transform, "Login", () => FacebookManager.Instance.LoginFB());
        Ui.Button(main.transform, "Share", () => FacebookManager.Instance.ShareLink());
        Ui.Button(main.transform, "Screenshot", () => FacebookManager.Instance.ShareScreenshot());
        Ui.Fill(main);

        // The garage screen is built in BuildUpgrade.
        BuildUpgrade(Screen<Upgrade>(m, "Upgrade"));

        UICarShop carShop = Screen<UICarShop>(m, "CarShop");
        for (int i = 0; i < 6; i++)
        {
            // A for loop shares one variable across iterations, so without this copy every lambda
            // would see its final value, 6, and each button would call BtnVehicle(6).
            int index = i;
            // Buttons are named after VehicleType 0 to 5.
            Ui.Button(carShop.transform, ((VehicleType)i).ToString(), () => carShop.BtnVehicle(index));
        }
        Ui.Button(carShop.transform, "Back", carShop.Back);
        // Fill runs after the buttons, so it fills only the fields still empty, with six rows.
        Ui.Fill(carShop, ("rows", 6));

        UIPickup pickup = Screen<UIPickup>(m, "Pickup");
        // One element for each PowerupType 0 to 4, each with ten level sprites.
        pickup.elements = new UIPickupElement[5];
        for (int i = 0; i < 5; i++)
        {
            pickup.elements[i] = Ui.Add<UIPickupElement>(pickup.transform, ((PowerupType)i).ToString());
            pickup.elements[i].powerupType = (PowerupType)i;
            Ui.Fill(pickup.elements[i], ("levelSprite", 10));
        }
        Ui.Button(pickup.transform, "Close", pickup.Close);

        UIDailyMission missions = Screen<UIDailyMission>(m, "DailyMission");
        // The menu's three mission rows, built with inGame false.
        missions.dailyMissionElements = new[] { Mission(missions.transform, "Mission0", false), Mission(missions.transform, "Mission1", false), Mission(missions.transform, "Mission2", false) };
        missions.jobElement = Ui.Fill(Ui.Add<UIJobElement>(missions.transform, "Job"));
        missions.btnOk = Ui.Button(missions.transform, "OK", missions.BtnOK);

        root.SetActive(true);
    }

    /// <summary>A mission row; its Claim button is wired by the row itself.</summary>
    private static UIMissionElement Mission(Transform parent, string name, bool inGame)
    {
        UIMissionElement element = Ui.Add<UIMissionElement>(parent, name);
        element.inGame = inGame;
        // Each row gets three spriteBG sprites.
        return Ui.Fill(element, ("spriteBG", 3));
    }

    /// <summary>
    /// The garage: the weapon list (its entries and colour buttons wire themselves), the weapon
    /// detail and the colour board, which slide in and out.
    /// </summary>
    private static void BuildUpgrade(Upgrade upgrade)
    {
        Transform u = upgrade.transform;
        WeaponList list = Ui.Add<WeaponList>(u, "WeaponList");
        list.weaponElements = new WeaponElement[4];
        for (int i = 0; i < 4; i++)
        {
            // Each weapon entry is a button whose object also carries the WeaponElement, with ten
            // level objects.
            WeaponElement element = Ui.Button(list.transform, ((WeaponType)i).ToString()).gameObject.AddComponent<WeaponElement>();
            element.weaponType = (WeaponType)i;
            list.weaponElements[i] = Ui.Fill(element, ("levelObjs", 10));
        }
        Ui.Button(list.transform, "Colors", list.BtnColorBoard);

        WeaponDetail detail = Ui.Add<WeaponDetail>(u, "WeaponDetail");
        detail.btnBuy = Ui.Button(detail.transform, "Buy", detail.BtnBuy);
        Ui.Button(detail.transform, "Close", detail.Close);
        Ui.Fill(detail, ("weaponSprites", 4), ("levelObjs", 10));

        ColorBoard board = Ui.Add<ColorBoard>(u, "ColorBoard");
        board.colorButtons = new ColorButton[8];
        for (int i = 0; i < 8; i++)
        {
            // One button for each VehicleColor 0 to 7; the ColorButton on it keeps a reference to
            // that button, and its tick is labelled so Show can report it.
            Button button = Ui.Button(board.transform, ((VehicleColor)i).ToString());
            board.colorButtons[i] = button.gameObject.AddComponent<ColorButton>();
            board.colorButtons[i].button = button;
            Ui.Fill(board.colorButtons[i]).tick.gameObject.AddComponent<Text>().text = "tick";
        }
        Ui.Button(board.transform, "Close", board.Close);
        Ui.Fill(board);
        // txtPrice only exists once Fill has run, so its text is set here.
        board.txtPrice.text = "10";
        // Shown once a locked colour is chosen.
        board.btnBuy.gameObject.SetActive(false);

        // Upgrade receives the three panels as rect transforms and, through its private fields, as
        // components.
        upgrade.rectWeaponList = (RectTransform)list.transform;
        upgrade.rectWeaponDetail = (RectTransform)detail.transform;
        upgrade.rectColorBoard = (RectTransform)board.transform;
        // These private [SerializeField] fields are set by reflection, as the inspector would set
        // them.
        Ui.Set(upgrade, "m_WeaponList", list);
        Ui.Set(upgrade, "m_WeaponDetail", detail);
        Ui.Set(upgrade, "m_ColorBoard", board);
        Ui.Button(u, "Back", upgrade.Back);
        Ui.Button(u, "CarShop", upgrade.BtnCarShop);
        Ui.Button(u, "PowerUps", upgrade.BtnPickup);
        Ui.Fill(upgrade);
    }

    private static void BuildGame()
    {
        GameObject root = Root("Scene");
        Transform t = root.transform;
        GameManager game = Ui.Add<GameManager>(t, "GameManager");

        // The car sits near the bottom of the view, in the middle lane.
        Player player = Ui.Fill(Ui.Add<Player>(t, "Player"));
        // The tag is what Bullet's trigger checks before hurting the player.
        player.tag = "Player";
        player.transform.position = new Vector3(0f, -5f, 0f);
        // The collider lets bullets and road entities trigger against the car.
        player.gameObject.AddComponent<Collider2D>();
        Ui.Add<PlayerStats>(t, "PlayerStats");
        // Prefabs are assets: made once, like the managers.
        if (s_Prefabs == null || s_Prefabs[0] == null)
        {
            s_Prefabs = Prefabs();
        }
        // Every game load gets a fresh ObjectFactory that shares the same prefab array.
        Ui.Add<ObjectFactory>(t, "ObjectFactory").prefabs = s_Prefabs;

        // A size-8 camera; CameraMovement reads the Camera on this same object in its Awake.
        game.cameraMovement = MainCamera(t, 8f).gameObject.AddComponent<CameraMovement>();

        // An enemy gun above the road; the enemies that carry guns are not in this code.
        WeaponEnemy weapon = Ui.Add<WeaponEnemy>(t, "WeaponEnemy");
        // The gun sits at y = 6, above the car at y = -5.
        weapon.transform.position = new Vector3(0f, 6f, 0f);
        // It fires with fireRate 0.2 and damage 10, from one muzzle at the gun's own position with
        // angleZ 0.
        weapon.fireRate = 0.2f;
        weapon.Damage = 10f;
        weapon.bulletPositions = new[] { new BulletPosition { bulletPos = weapon.transform } };
        game.enemyWeapons = new[] { weapon };

        // The game UI is built under the root before the root is activated.
        BuildUIGame(Ui.Child(t, "UIGame"));
        root.SetActive(true);
    }

    /// <summary>
    /// Road entities, one prefab each, spawned by name and labelled with it; heigh 2 counts one as
    /// passed once it is below the car.
    /// </summary>
    private static GameObject[] Prefabs()
    {
        List<GameObject> prefabs = new List<GameObject>();
        // Each call makes a labelled prefab with a collider, adds it to the list in call order and
        // returns its entity with heigh set to 2.
        T Entity<T>(string name) where T : Entity
        {
            GameObject prefab = Engine.CreatePrefab(name);
            prefab.AddComponent<Text>().text = name;
            prefab.AddComponent<Collider2D>();
            prefabs.Add(prefab);
            T entity = prefab.AddComponent<T>();
            entity.heigh = 2f;
            return entity;
        }

        Ui.Fill(Entity<RoadHazard>("RoadHazard"));
        // The gate also carries a SpriteRenderer.
        Entity<Gate>("Gate").gameObject.AddComponent<SpriteRenderer>();
        Rocket rocket = Entity<Rocket>("Rocket");
        // The rocket's warning is a child of the prefab with its own SpriteRenderer.
        rocket.warning = Ui.Add<Warning>(rocket.transform, "Warning");
        rocket.warning.gameObject.AddComponent<SpriteRenderer>();
        // One Pickup prefab for each PickupType from Coin up to, but not including, Count, each
        // named after its type.
        for (PickupType type = PickupType.Coin; type < PickupType.Count; type++)
        {
            Entity<Pickup>(type.ToString()).pickupType = type;
        }

        // The explosion and the enemy bullet have no Entity and so no heigh; the bullet's collider
        // has radius 0.2.
        GameObject explosion = Engine.CreatePrefab("Explosion");
        explosion.AddComponent<Explosion>();
        prefabs.Add(explosion);
        GameObject bullet = Engine.CreatePrefab("BulletEnemy");
        bullet.AddComponent<Collider2D>().radius = 0.2f;
        bullet.AddComponent<Bullet>();
        prefabs.Add(bullet);
        return prefabs.ToArray();
    }

    private static void BuildUIGame(GameObject go)
    {
        UIGame ui = go.AddComponent<UIGame>();
        Transform u = go.transform;
        // UIGame finds its HUD among its active children as it wakes.
        Ui.Fill(Ui.Add<GameHUD>(u, "GameHUD"));

        UIGameOver over = Screen<UIGameOver>(u, "GameOver");
        // OK is a plain child holding the Home and Replay buttons, taken as a RectTransform.
        over.btnOk = (RectTransform)Ui.Child(over.transform, "OK").transform;
        Ui.Button(over.btnOk, "Home", over.BtnHome);
        Ui.Button(over.btnOk, "Replay", over.BtnReplay);
        over.objHighScore = Ui.Child(over.transform, "HighScore");
        // Both high-score objects carry a UIAnimationElement.
        over.objHighScore.AddComponent<UIAnimationElement>();
        over.objNewHighScore = Ui.Child(over.transform, "NewHighScore");
        over.objNewHighScore.AddComponent<UIAnimationElement>();
        over.txtHighScore = Ui.Add<Text>(over.objHighScore.transform, "txtHighScore");
        over.txtNewHighScore = Ui.Add<Text>(over.objNewHighScore.transform, "txtNewHighScore");
        Ui.Fill(over);

        UIRevive revive = Screen<UIRevive>(u, "Revive");
        Ui.Button(revive.transform, "Revive", revive.BtnRevive);
        Ui.Button(revive.transform, "Skip", revive.BtnSkip);
        Ui.Fill(revive);

        UIStageClear clear = Screen<UIStageClear>(u, "StageClear");
        Ui.Button(clear.transform, "Claim", clear.BtnClaim);
        Ui.Fill(clear);

        // The job first, then the three daily missions.
        UIDailyMissionInGame panel = Screen<UIDailyMissionInGame>(u, "DailyMission");
        // In-game rows are built with inGame true, in the order Job, Mission0, Mission1, Mission2.
        panel.dailyMissdailyMissionElements = new[] { Mission(panel.transform, "Job", true), Mission(panel.transform, "Mission0", true), Mission(panel.transform, "Mission1", true), Mission(panel.transform, "Mission2", true) };
        // Tapping runs the panel's TapToPlay and then hides the daily mission through
        // UIGame.Instance; the button's object is stored in txtTapToPlay.
        panel.txtTapToPlay = Ui.Button(panel.transform, "TapToPlay", () =>
        {
            panel.TapToPlay();
            UIGame.Instance.ShowDailyMission(false);
        }).gameObject;
        // UIGame reaches the mission panel, the mission-completed screen and the boss warning
        // through these fields.
        ui.dailyMission = panel;

        ui.missionCompleted = Ui.Fill(Screen<UIMissionCompleted>(u, "MissionCompleted"));
        ui.bossWarning = Ui.Fill(Screen<UIBossWarning>(u, "BossWarning"));
        // txtMissionName is made by Fill on the line above, so its text can only be set after it.
        ui.bossWarning.txtMissionName.text = "Boss ahead!";
    }
}
