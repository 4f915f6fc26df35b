// The game's scenes as Unity would load them. Scenes and prefabs are Unity assets that this project does
// not hold: each set-up creates only the objects, children, tags and inspector fields that the scripts
// look up, with blank placeholders for the art they load. The example and the tests both use them.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Install wipes the engine and then registers everything a run needs: the build order, the named
/// layers, a set-up action for each scene that Engine.LoadScene runs inside Build, and resources
/// that Resources.Load finds by path. Only Menu, LoadingScene, Level_A_001 and the two cinematics
/// get a set-up, so the other scenes in BuildOrder load with nothing in them. Each set-up creates
/// its objects and then sets the scripts' public fields straight to them. Obj, UI, Text and Add are
/// the building blocks every set-up uses.
/// </summary>
public static class Scenes
{
    /// <summary>The scenes in build order, numbered as the scripts number them.</summary>
    public static readonly string[] BuildOrder =
    {
        "Menu",
        "Level_A_001", "Level_A_002", "Level_A_003_PrimeiraCaverna", "Level_A_004", "Level_A_005_SeguirPlataforma",
        "Level_A_006", "Level_A_007_Projeteis", "Level_A_008", "Level_A_009_ChavesEPortas", "Level_A_010", "BossA",
        "Level_B_001", "Level_B_002_Vertical", "Level_B_003", "Level_B_004_FallPlatforms", "Level_B_005",
        "Level_B_006_VariasCavernas", "Level_B_007", "Level_B_008_Labirinto", "Level_B_009", "Level_B_010", "BossB",
        "Level_C_001", "Level_C_002_Elevator", "Level_C_003", "Level_C_004_Saws", "Level_C_005",
        "Level_C_006_BattleCounter", "Level_C_007", "Level_C_008_Presser", "Level_C_009", "Level_C_010", "BossC",
        "CinematicScene", "LoadingScene", "FinalCinematic",
    };

    /// <summary>Plays Unity's start-up: data folder, build settings, layers, resources and set-ups.</summary>
    public static void Install(string dataPath)
    {
        // Reset must come first because it clears set-ups, resources, layers and the build list;
        // anything registered before Install is lost.
        Engine.Reset();
        // The DataPath setter creates the folder and calls PlayerPrefs.Forget, so prefs are read
        // from the new folder.
        Engine.DataPath = dataPath;
        // A scene's build index is its position in this array: Menu is 0, Level_A_001 is 1, BossA
        // is 11, BossB is 22, BossC is 33, CinematicScene is 34, LoadingScene is 35 and
        // FinalCinematic is 36.
        Engine.SetScenes(BuildOrder);
        // These layer numbers match what the set-ups pass to Obj: UI objects go on 5 and the
        // level's ground collision goes on 8. Layers 12 and 15 are named here, but no object in
        // these set-ups is put on them.
        Engine.SetLayer(0, "Default");
        Engine.SetLayer(5, "UI");
        Engine.SetLayer(8, "Ground");
        Engine.SetLayer(12, "EnemyWall");
        Engine.SetLayer(15, "Arrow");
        Engine.SetUp("Menu", Menu);
        Engine.SetUp("LoadingScene", () => new GameObject("Loading").AddComponent<LoadingScene>());
        Engine.SetUp("Level_A_001", Level);
        // The intro gets five slides and a skip message; the final cinematic gets three slides and
        // a white fade (see Slideshow).
        Engine.SetUp("CinematicScene", () => Slideshow(5, false));
        Engine.SetUp("FinalCinematic", () => Slideshow(3, true));
        // Each track is registered under "Musics/" followed by its name.
        foreach (string music in new[] { "Defending-the-Princess-Haunted", "Fantasy-Forest-Battle", "Forest-Chase_Looping", "Forward-Assault" })
            Engine.Register("Musics/" + music, new AudioClip(60f));
        // Build holds back Awake until the lambda returns, and by then Asset has marked the
        // object. Awaken skips assets, so the LPCreator script stays asleep until something
        // instantiates the prefab.
        Engine.Build(() => Engine.Register("LevelPrefabCreator", Engine.Asset(Add<LPCreator>(Obj("LevelPrefabCreator")).gameObject)));
        Engine.Register("SimpleMaterial", new PhysicsMaterial2D());
        // Registers the flame, water prefabs and water frame textures that every level loads.
        LevelParts();
    }

    // ---- Menu (the PC menu) ----

    static void Menu()
    {
        // Every menu script sits on the one MenuCanvas object, and the references that MainMenuPC
        // needs are set directly below.
        GameObject canvas = Obj("MenuCanvas");
        AudioSource source = Add<AudioSource>(canvas);
        SaveLoad save = Add<SaveLoad>(canvas);
        PlayerPrefsManager prefs = Add<PlayerPrefsManager>(canvas);
        MenuMapManager map = Add<MenuMapManager>(canvas);
        IndexLevels index = Add<IndexLevels>(canvas);
        MainMenuPC menu = Add<MainMenuPC>(canvas);
        menu.MMM = map; menu.IL = index; menu.PPM = prefs; menu.ASource = source; menu.UISounds = Clips(3);
        menu.Logo = Obj("Logo", canvas);

        menu.MainMenuGroup = Obj("MainMenuGroup", canvas);
        // There are two options, 100 units apart: New Game at y=50 and Continue at y=-50.
        menu.OptionMainMenu = new[] { UI("OptionNewGame", menu.MainMenuGroup, 0, 50), UI("OptionContinue", menu.MainMenuGroup, 0, -50) };
        menu.OptionChooserObj = Add<Image>(UI("OptionChooser", menu.MainMenuGroup)).gameObject;

        menu.NewGamePannel = Obj("NewGamePannel", canvas);
        // There are three new-game slots at y=100, 0 and -100 (100 - 100*i). Each slot holds name
        // and level texts and a name input that starts inactive. Engine.Type only writes into a
        // focused field that is active in the hierarchy, so typing does nothing until the field is
        // shown.
        menu.SlotsNG = new GameObject[3];
        menu.TMPinputField = new TMP_InputField[3];
        for (int i = 0; i < 3; i++)
        {
            menu.SlotsNG[i] = UI("SlotNG" + i, menu.NewGamePannel, 0, 100 - 100 * i);
            Text("NameSlot", menu.SlotsNG[i]);
            Text("Level", menu.SlotsNG[i]);
            menu.TMPinputField[i] = Add<TMP_InputField>(UI("NameInput", menu.SlotsNG[i]));
            menu.TMPinputField[i].gameObject.SetActive(false);
        }
        menu.SlotChooser = Add<Image>(UI("SlotChooser", menu.NewGamePannel));
        menu.SlotChooser.gameObject.SetActive(false);
        // Each panel is deactivated only after its children are built, and that hides the whole
        // subtree. Awaken skips objects that are not active in the hierarchy, so scripts under
        // these panels get no Awake when the scene loads.
        menu.NewGamePannel.SetActive(false);

        menu.ContinueGamePannel = Obj("ContinueGamePannel", canvas);
        menu.Slots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            menu.Slots[i] = UI("Slot" + i, menu.ContinueGamePannel, 0, 100 - 100 * i);
            // The continue slots name their texts NameSlotA, NameSlotB and NameSlotC (string plus
            // char). The new-game slots use plain NameSlot.
            Text("NameSlot" + "ABC"[i], menu.Slots[i]);
            Text("Level", menu.Slots[i]);
        }
        menu.ChooserSlotObj = Add<Image>(UI("ChooserSlot", menu.ContinueGamePannel));
        menu.ContinueGamePannel.SetActive(false);

        menu.MapPannel = Obj("MapPannel", canvas);
        map.SL = save;
        map.SmallLevelIcon = new Sprite();
        map.BigLevelIcon = new Sprite();
        map.Maps = new GameObject[3];
        // There are three maps with eleven icons each, named LevelIcon01 to LevelIcon11 by the
        // "00" format. Each icon has Small and Big groups, and each group has Star1, Star2, Star3
        // and Person marks.
        GameObject[][] icons = new GameObject[3][];
        string[] names = { "MapForest", "MapMountain", "MapFortress" };
        for (int m = 0; m < 3; m++)
        {
            map.Maps[m] = Obj(names[m], menu.MapPannel);
            icons[m] = new GameObject[11];
            for (int i = 0; i < 11; i++)
            {
                icons[m][i] = Add<Image>(UI("LevelIcon" + (i + 1).ToString("00"), map.Maps[m])).gameObject;
                foreach (string size in new[] { "Small", "Big" })
                {
                    GameObject marks = Obj(size, icons[m][i]);
                    foreach (string mark in new[] { "Star1", "Star2", "Star3", "Person" }) Obj(mark, marks);
                }
            }
        }
        // The jagged array only collects the icons while they are built. Its rows become the three
        // per-map fields in the same order as names: forest, mountain, fortress.
        map.LevelIconsForest = icons[0]; map.LevelIconsMountain = icons[1]; map.LevelIconsFortress = icons[2];
        menu.MapPannel.SetActive(false);

        // This marks the scene as the PC version of the game.
        Add<VersionManager>(Obj("VersionManager")).PC = true;
        Add<LoadingObject>(Obj("LoadingObject"));
    }

    // ---- CinematicScene (intro, then Level_A_001) and FinalCinematic (white fade, then the Menu) ----

    static void Slideshow(int slides, bool final)
    {
        // All slides are UI children of one Canvas, and each has a Text child. The fields are set
        // while the set-up runs, and Build calls Awake only after the set-up finishes, so
        // Cinematic's Awake already sees them.
        GameObject canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        Cinematic cinematic = Add<Cinematic>(Obj("Cinematic"));
        Add<AudioSource>(cinematic.gameObject);
        cinematic.Play = true;
        cinematic.Velo = 1;
        cinematic.Slides = new GameObject[slides];
        // The assignment inside the call stores the slide in the array and also makes it the
        // Text's parent.
        for (int i = 0; i < slides; i++) Text("Text", cinematic.Slides[i] = UI("Slide" + i, canvas));
        cinematic.Fade = Add<Image>(UI("Fade", canvas));
        // Only the final cinematic gets WhiteFade, and only the intro gets SkipMessage; the other
        // field stays null.
        if (final) cinematic.WhiteFade = Add<Image>(UI("WhiteFade", canvas));
        else cinematic.SkipMessage = UI("SkipMessage", canvas);
    }

    // ---- Level_A_001 ----

    public static void Level()
    {
        // A scene load destroys every root object that is not kept, so the level creates its own
        // VersionManager and LoadingObject again.
        Add<VersionManager>(Obj("VersionManager")).PC = true;
        Add<LoadingObject>(Obj("LoadingObject"));

        GameObject level = Obj("Level", null, "Scenery");
        // The ground collision is tagged Ground and sits on layer 8. It is centred at y=-2 and
        // stretched 400 wide.
        GameObject ground = Obj("Collision", Obj("GroundLayer", level), "Ground", 8);
        ground.transform.position = new Vector3(0, -2f, 0);
        ground.transform.localScale = new Vector3(400, 1, 1);
        Add<PolygonCollider2D>(ground);
        // The false platform, sensor, enemy wall and spike shapes are parked at x=-1000, at
        // heights 0, 10, 20 and 30. This way each one exists for lookups but stays far to the
        // left.
        Add<PolygonCollider2D>(Far(Obj("Collision", Obj("FalsePlatform", level)), 0));
        GameObject sensor = Obj("Sensor", level);
        Add<PolygonCollider2D>(Far(Obj("Collision", sensor), 10));
        Obj("Ground02", sensor);
        GameObject wall = Obj("EnemyWall", level);
        Add<PolygonCollider2D>(Far(Obj("Collision", wall), 20));
        Obj("Ground02", wall);
        Add<PolygonCollider2D>(Far(Obj("Collision", Obj("Spikes", level)), 30));
        Add<LevelConstructor>(level);

        // The go-plate is a 1 by 3 trigger at x=12. The cast reads back the same BoxCollider2D
        // because it is the plate's only Collider2D.
        GameObject plate = Obj("PlacaGo");
        plate.transform.position = new Vector3(12, 0, 0);
        Add<BoxCollider2D>(plate).isTrigger = true;
        ((BoxCollider2D)plate.GetComponent<Collider2D>()).size = new Vector2(1, 3);
        Add<GoPlate>(plate);

        // The camera is tagged MainCamera and carries a Camera, an AudioSource, a background child
        // and CameraPos.
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        Add<Camera>(camera);
        Add<AudioSource>(camera);
        Obj("BackgroundImage", camera);
        Add<CameraPos>(camera).InferiorYLimit = -50;

        // The player object is tagged Player. Its scripts and prefabs are built by Player, and the
        // HUD by Canvas.
        Player(Obj("Player", null, "Player"));
        Canvas();
    }

    static void Player(GameObject go)
    {
        // Player.Body is the Rigidbody2D on the same object.
        Rigidbody2D body = Add<Rigidbody2D>(go);
        Add<PolygonCollider2D>(go);
        Add<AudioSource>(go);
        PlayerSoundManager sounds = Add<PlayerSoundManager>(go);
        sounds.SwordAir = Clips(3); sounds.JumpVoice = Clips(3); sounds.Fireball = Clips(2); sounds.JumpFall = Clips(3);
        sounds.DamageSound = Clips(1); sounds.TransformSound = Clips(2); sounds.ShockSpell = new AudioClip(); sounds.ColdAir = new AudioClip();
        Player p = Add<Player>(go);
        p.Body = body;
        p.MaxTimeGolden = 7.5f;

        // The Idle child carries the sprite and the Animator that Player.Anim uses. It also holds
        // an attack trigger tagged PlayerAttack (BodyEvilSnake counts hits from that tag) and a
        // 0.8 by 1.8 body trigger whose PlayerBody points back at the Player.
        GameObject idle = Obj("Idle", go);
        Add<SpriteRenderer>(idle);
        p.Anim = Add<Animator>(idle);
        Add<BoxCollider2D>(Obj("ColliderAttack", idle, "PlayerAttack")).isTrigger = true;
        GameObject bodyCollider = Obj("Body", idle);
        BoxCollider2D box = Add<BoxCollider2D>(bodyCollider);
        box.isTrigger = true;
        box.size = new Vector2(0.8f, 1.8f);
        Add<PlayerBody>(bodyCollider).P = p;

        GameObject shock = Obj("ShockSpell", go);
        for (int i = 0; i < 3; i++) { GameObject s = Obj("Shock" + i, shock); Add<Animator>(s); Add<SpriteRenderer>(s); }
        p.OxigenBar = Obj("Bar", Obj("Frame", Obj("Oxigen", go)));
        // There are two floor checks, 0.4 to each side of the player's origin and 1.5 below it.
        p.FloorCheck = Obj("FloorCheck", go).transform;
        p.FloorCheck.localPosition = new Vector3(-0.4f, -1.5f, 0);
        p.FloorCheck2 = Obj("FloorCheck2", go).transform;
        p.FloorCheck2.localPosition = new Vector3(0.4f, -1.5f, 0);
        // The bubble emitter starts inactive (Obj's last argument), so it and its four bubbles are
        // not awoken at load.
        p.BE = Add<BubbleEmiter>(Obj("BubbleEmiter", go, null, 0, false));
        GameObject center = Obj("Center", p.BE.gameObject);
        p.BE.Bubbles = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject bubble = Obj("Bubble", center);
            Add<Rigidbody2D>(bubble); Add<Animator>(bubble); Add<BoxCollider2D>(bubble).isTrigger = true; Add<Bubble>(bubble);
            p.BE.Bubbles[i] = bubble.transform;
        }
        // The ice burst starts inactive and is tagged IceBurst. It is a 3 by 4 trigger at 1.85
        // ahead of the Idle child and 1.4 below it.
        p.IceBurst = Obj("IceBurst", idle, "IceBurst", 0, false);
        p.IceBurst.transform.localPosition = new Vector3(1.85f, -1.4f, 0.05f);
        BoxCollider2D ice = Add<BoxCollider2D>(p.IceBurst);
        ice.isTrigger = true; ice.size = new Vector2(3, 4);
        Add<Animator>(Obj("Burst", p.IceBurst));
        p.OxigenCollider = Obj("OxigenCollider", go, null, 0, false);
        Add<BoxCollider2D>(p.OxigenCollider).isTrigger = true;
        Add<OxigenCollider>(p.OxigenCollider).P = p;
        p.TransformEffect = Obj("TransformEffect", go, null, 0, false);
        Obj("Effect0", p.TransformEffect); Obj("Effect1", p.TransformEffect);
        p.WhiteMaterial = new Material();
        // Splash, Boom and Brilho become assets. Running() skips asset objects, so they get no
        // updates and serve only as templates for instantiation.
        p.Splash = Engine.Asset(Obj("Splash"));
        p.Boom = Engine.Asset(Obj("Boom"));
        p.Brilho = Engine.Asset(Obj("Brilho"));

        // The fireball prefab is tagged FireBall, the tag BodyEvilSnake reacts to. Impact is a
        // root object made an asset on its own, because MarkAsset only recurses through children.
        GameObject fire = Obj("FireBall", null, "FireBall");
        Add<Rigidbody2D>(fire); Add<SpriteRenderer>(fire); Add<BoxCollider2D>(fire).isTrigger = true;
        FireBall fireBall = Add<FireBall>(fire);
        fireBall.Impact = Engine.Asset(Obj("Impact"));
        Add<AudioSource>(fireBall.Impact);
        fireBall.ImpactSound = Clips(3);
        p.FireBall = Engine.Asset(fire);

        // The arrow has three colliders: an attack trigger (1.5 by 0.2), a solid ground box (1.5
        // by 0.3) and a 1.5 by 1.5 sensor trigger one unit below. Colliders() leaves out disabled
        // colliders, so the ground box and the sensor take part in no contacts until they are
        // enabled.
        GameObject arrowObj = Obj("Arrow", null, "PlayerAttack");
        Add<Rigidbody2D>(arrowObj);
        Arrow arrow = Add<Arrow>(arrowObj);
        BoxCollider2D attack = Add<BoxCollider2D>(arrowObj);
        attack.isTrigger = true; attack.size = new Vector2(1.5f, 0.2f);
        BoxCollider2D ground = Add<BoxCollider2D>(arrowObj);
        ground.size = new Vector2(1.5f, 0.3f); ground.enabled = false;
        GameObject sensorObj = Obj("Sensor", arrowObj);
        sensorObj.transform.localPosition = new Vector3(0, -1, 0);
        BoxCollider2D sensor = Add<BoxCollider2D>(sensorObj);
        sensor.isTrigger = true; sensor.size = new Vector2(1.5f, 1.5f); sensor.enabled = false;
        Add<FalsePlatformSensor>(sensorObj).IsArrow = true;
        arrow.ColliderAttack = attack; arrow.ColliderGround = ground; arrow.ColliderSensor = sensor;
        p.Arrow = Engine.Asset(arrowObj);
    }

    static void Canvas()
    {
        // All of the level's HUD scripts share one object named Canvas, so a lookup of "Canvas" by
        // name finds ManagerUI and the others together.
        GameObject canvas = Obj("Canvas");
        Add<Canvas>(canvas);
        AudioSource source = Add<AudioSource>(canvas);
        Add<SaveLoad>(canvas);
        Add<PlayerPrefsManager>(canvas);
        ManagerUI ui = Add<ManagerUI>(canvas);
        Add<PlayerBtns>(canvas);
        Add<WeaponSpellManager>(canvas);
        PauseManager pause = Add<PauseManager>(canvas);
        Add<RelicsManager>(canvas);

        // The sprite arrays hold two images each, except WeaponIcon and SpellIcon, which hold
        // three.
        ui.PCVersion = true; ui.ASource = source; ui.UISounds = Clips(4);
        ui.LifeMoldures = Sprites(2); ui.GoldenMoldures = Sprites(2); ui.ManaLines = Sprites(2);
        ui.ImageBtnMenu = Sprites(2); ui.ImageBtnRestart = Sprites(2); ui.ImageBtnNext = Sprites(2);
        ui.WeaponIcon = Sprites(3); ui.SpellIcon = Sprites(3);

        Text("Coins", canvas);
        Text("KeysText", UI("Keys", canvas));
        Text("MessageText", UI("Message", canvas));
        Add<Image>(UI("BlackFade", canvas));
        GameObject items = UI("SpecialItems", canvas);
        ui.CollectedObjs = new Image[4];
        for (int i = 0; i < 4; i++) ui.CollectedObjs[i] = Add<Image>(UI("Item" + i, items));
        // The inner Add runs first, so LifeBar becomes a child of the LifeMoldure image's object.
        ui.LifeBar = Add<Image>(UI("LifeBar", Add<Image>(UI("LifeMoldure", canvas)).gameObject));
        ui.ManaMoldure = Add<Image>(UI("ManaMoldure", canvas));
        ui.ManaBar = Add<Image>(UI("ManaBar", ui.ManaMoldure.gameObject));
        ui.GoldenMoldure = Add<Image>(UI("GoldenMoldure", canvas));
        ui.GoldenIcons = new Image[3];
        for (int i = 0; i < 3; i++) ui.GoldenIcons[i] = Add<Image>(UI("Golden" + (i + 1), ui.GoldenMoldure.gameObject));
        ui.WeaponMoldure = Add<Image>(UI("WeaponMoldure", canvas));
        Add<Image>(UI("Icon", ui.WeaponMoldure.gameObject));
        Text("NArrow", ui.WeaponMoldure.gameObject);
        ui.SpellMoldure = Add<Image>(UI("SpellMoldure", canvas));
        Add<Image>(UI("Icon", ui.SpellMoldure.gameObject));
        UI("RedBar", Add<LifeBoss>(UI("LifeBoss", canvas)).gameObject);
        foreach (string button in new[] { "ShootBtn", "GoldenBtn" }) { GameObject b = UI(button, canvas); Add<Button>(b); Add<Image>(b); }
        ui.TutorialCave = UI("TutorialCave", canvas);
        ui.PannelMercant = MercantPannel(canvas);

        ui.PannelPause = UI("PannelPause", canvas);
        GameObject background = UI("Background", ui.PannelPause);
        pause.Btns = new GameObject[4];
        string[] buttons = { "BtnReturn", "BtnOptions", "BtnRestart", "BtnMainMenu" };
        // The four pause buttons are stacked 40 apart at y=60, 20, -20 and -60 (60 - 40*i), in the
        // order return, options, restart, main menu.
        for (int i = 0; i < 4; i++) { pause.Btns[i] = UI(buttons[i], background, 0, 60 - 40 * i); Add<Button>(pause.Btns[i]); Add<Image>(pause.Btns[i]); }
        pause.OptionMarkObj = UI("OptionMark", background);
        pause.PannelOptions = UI("PannelOptions", canvas);
        // The music slider sits at y=20 and the sound effects slider at y=-20.
        Add<Slider>(UI("MusicSlider", pause.PannelOptions, 0, 20));
        Add<Slider>(UI("SoundFxSlider", pause.PannelOptions, 0, -20));
        UI("SelectObj", pause.PannelOptions);
        UI("Back", pause.PannelOptions);
        pause.MUI = ui;

        GameObject victory = UI("PannelVictory", canvas);
        GameObject board = UI("Background", victory);
        Text("CoinsFinal", UI("Coins", board));
        Text("FinalTime", UI("Time", board));
        Text("KilledMonsters", UI("Monsters", board));
        GameObject special = UI("SpecialItems", victory);
        // The four victory special images start inactive (UI's last argument).
        for (int i = 0; i < 4; i++) Add<Image>(UI("Special" + i, special, 0, 0, false));
        GameObject black = UI("Black", UI("PC", victory));
        foreach (string image in new[] { "Image", "ImageB", "ImageC" }) Add<Image>(UI(image, black));
        UI("Mobile", victory);
        // The special-offer panel starts inactive, so its SpecialOfferManager is not awoken at
        // load. Its MUI and SL are set directly, and SL is the SaveLoad added to this canvas
        // above.
        ui.PanelSpecialOffer = UI("PanelSpecialOffer", canvas, 0, 0, false);
        SpecialOfferManager offer = Add<SpecialOfferManager>(ui.PanelSpecialOffer);
        offer.MUI = ui; offer.SL = canvas.GetComponent<SaveLoad>();
        offer.Offers = new GameObject[4];
        for (int i = 0; i < 4; i++) offer.Offers[i] = UI("Offer" + i, ui.PanelSpecialOffer);
    }

    // ---- the merchant's shop (MercantCanvas): in a level's Canvas, or in the touch menu's MenuCanvas ----

    public static GameObject MercantPannel(GameObject canvas)
    {
        // Builds the shop under whatever canvas it is given and returns the shop's root. The tabs
        // are BTN0 to BTN3, in the order items, upgrades, coins, skins.
        GameObject pannel = UI("PannelMercant", canvas);
        MercantCanvas shop = Add<MercantCanvas>(pannel);
        Button[] tabs = Buttons(pannel, "BTN", 4, null);
        shop.ItemsBTN = tabs[0].gameObject; shop.UpgradeBTN = tabs[1].gameObject; shop.CoinsBTN = tabs[2].gameObject; shop.SkinsBTN = tabs[3].gameObject;
        shop.PannelItens = UI("PannelItens", pannel);
        shop.PCPanel = UI("PCPanel", shop.PannelItens);
        shop.ItemsList = new GameObject[6];
        // The six PC item rows are 20 apart, from y=50 down to y=-50.
        for (int i = 0; i < 6; i++) shop.ItemsList[i] = UI("Item" + i, shop.PCPanel, 0, 50 - 20 * i);
        shop.SelectItemObj = UI("SelectItem", shop.PCPanel);
        shop.MobilePanel = UI("MobilePanel", shop.PannelItens);
        // Each mobile item button gets a Price text. Each upgrade button gets a Price child with a
        // Text inside it.
        shop.ItemsBtns = Buttons(shop.MobilePanel, "ItemBtn", 6, b => Text("Price", b));
        shop.PannelUpgrades = UI("PannelUpgrades", pannel);
        shop.UpgradeBtns = Buttons(shop.PannelUpgrades, "UpgradeBtn", 7, b => Text("Text", UI("Price", b)));
        shop.PannelCoins = UI("PannelCoins", pannel);
        shop.CoinBtns = Buttons(shop.PannelCoins, "CoinBtn", 2, null);
        // TimeWatch is a legacy UnityEngine.UI.Text, not a TextMeshPro text. It sits on a Price
        // child of the first coin button.
        shop.TimeWatch = Add<UnityEngine.UI.Text>(UI("Price", shop.CoinBtns[0].gameObject));
        shop.PannelSkins = UI("PannelSkins", pannel);
        return pannel;
    }

    /// <summary>
    /// Creates n buttons named name0 to name(n-1), stacked 20 apart from y=50 downwards. When price
    /// is not null, it is called with each button's object to add extra children.
    /// </summary>
    static Button[] Buttons(GameObject parent, string name, int n, System.Action<GameObject> price)
    {
        Button[] buttons = new Button[n];
        for (int i = 0; i < n; i++)
        {
            buttons[i] = Add<Button>(UI(name + i, parent, 0, 50 - 20 * i));
            if (price != null) price(buttons[i].gameObject);
        }
        return buttons;
    }

    // ---- what LevelConstructor loads in every level: flames, checkpoint flame, water surface quad and frames ----

    static void LevelParts()
    {
        // The prefabs are created inside Build, so their Awake waits until the lambda ends. By
        // then each one is marked an asset, so none of them wake.
        Engine.Build(() =>
        {
            GameObject quad = Obj("FBXQuad");
            Add<MeshFilter>(quad).sharedMesh = new Mesh();
            Engine.Register("FBXQuad", Engine.Asset(quad));
            GameObject flame = Obj("Flame");
            Add<SpriteRenderer>(Obj("Fire", flame));
            Engine.Register("Flame", Engine.Asset(flame));
            GameObject green = Obj("GreenFlame");
            Add<SpriteRenderer>(Obj("Light", green));
            Engine.Register("GreenFlame", Engine.Asset(green));
            foreach (string water in new[] { "WaterSurface", "WaterSurfaceLeft", "WaterSurfaceRight", "Water" })
                Engine.Register(water, Engine.Asset(Obj(water)));
        });
        Engine.Register("WaterSurfaceMAT", new Material());
        // Registers four frames for each side, for example side "SurfaceLeft/" with i=3 gives
        // "SurfaceWaterFrames/SurfaceLeft/003"; the empty side gives "SurfaceWaterFrames/001" to
        // "004".
        foreach (string side in new[] { "", "SurfaceLeft/", "SurfaceRight/" })
            for (int i = 1; i <= 4; i++) Engine.Register("SurfaceWaterFrames/" + side + i.ToString("000"), new Texture());
    }

    // ---- building blocks ----

    public static GameObject Obj(string name, GameObject parent = null, string tag = null, int layer = 0, bool active = true)
    {
        // The parent is set before SetActive, so active=false makes only this object inactive in
        // its own right. A null tag leaves the default tag, and the layer defaults to 0, which
        // Install names Default.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.layer = layer;
        go.SetActive(active);
        return go;
    }

    public static GameObject UI(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        // Layer 5 is the UI layer. Adding a RectTransform makes Engine.ToRect replace the plain
        // Transform, keeping its position, parent and children, and the offset then becomes its
        // local position.
        GameObject go = Obj(name, parent, null, 5, active);
        go.AddComponent<RectTransform>().localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Puts a TextMeshProUGUI on a new UI child of parent and returns the text component.
    /// </summary>
    public static TextMeshProUGUI Text(string name, GameObject parent) { return Add<TextMeshProUGUI>(UI(name, parent)); }
    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static GameObject Far(GameObject go, float y)
    {
        // Sets the world position, not the local one, so the object lands at x=-1000 whatever its
        // parent's position.
        go.transform.position = new Vector3(-1000, y, 0);
        return go;
    }

    public static AudioClip[] Clips(int n)
    {
        AudioClip[] clips = new AudioClip[n];
        // Each entry is a new clip, so no two slots share an object.
        for (int i = 0; i < n; i++) clips[i] = new AudioClip();
        return clips;
    }

    public static Sprite[] Sprites(int n)
    {
        Sprite[] sprites = new Sprite[n];
        for (int i = 0; i < n; i++) sprites[i] = new Sprite();
        return sprites;
    }
}
