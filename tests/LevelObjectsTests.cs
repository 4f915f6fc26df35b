/*
 * Tests level objects by building Level_A_001 through the Level helper. Level installs a fresh
 * data folder, registers the pickup prefabs, optionally edits save slot 0, and then loads the
 * scene with a parts callback that runs on every load. Each test drives frames or key input
 * through Engine and Game, then reads the results from scene objects, PlayerPrefs and the reloaded
 * save. Helpers such as Prisoner, Checkpoints, Marker and Symbol build the scene objects, and
 * Flames and SymbolAt find them again after a reload. Every test ends by asserting that Engine
 * recorded no errors.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Level construction, coins and orbs, keys and doors, checkpoints and evil symbols, prisoner.</summary>
public class LevelObjectsTests
{
    // ---- level construction ----

    [Fact]
    public void LevelConstructorTagsPartsPlacesFlamesAndCheckpointsAndAnimatesTheWater()
    {
        // The parts callback adds a Water object whose collision starts at x -1000, three
        // water-top tiles, one flame marker at (3, 5) and two checkpoint markers, and the
        // assertions check the level as the first frame leaves it.
        Player p = Level(level =>
        {
            GameObject water = Scenes.Obj("Water", level);
            Scenes.Add<MeshRenderer>(Scenes.Obj("Mesh", Scenes.Obj("Details03", water)));
            Scenes.Add<PolygonCollider2D>(Scenes.Obj("Collision", water)).transform.position = new Vector3(-1000, 50, 0);
            GameObject top = Scenes.Obj("WaterTop", level);
            foreach (string side in new[] { "TopLeft", "Top", "TopRight" })
            {
                GameObject tile = Scenes.Obj("tile_obj", Scenes.Obj("TileObject", Scenes.Obj(side, top)));
                Scenes.Add<MeshRenderer>(tile);
                Scenes.Add<MeshFilter>(tile);
            }
            Marker(level, "Flame01", 3, 5);
            Checkpoints(level, -10, -30);
        });
        Transform lv = GameObject.Find("Level").transform;
        // LevelConstructor is expected to be removed from Level once it has run, while the tags
        // and layers it set stay in place.
        Assert.Null(lv.GetComponent<LevelConstructor>());
        Assert.Equal(new[] { "Scenery", "Ground", "Water", "EnemyAttack" }, new[] { lv.tag, lv.Find("GroundLayer/Collision").tag, lv.Find("Water/Collision").tag, lv.Find("Spikes/Collision").tag });
        // Expected layer numbers per part: GroundLayer and FalsePlatform share one number, and
        // EnemyWall and Spikes each have their own.
        Assert.Equal(new[] { 8, 8, 12, 11 }, new[] { "GroundLayer", "FalsePlatform", "EnemyWall", "Spikes" }.Select(n => lv.Find(n + "/Collision").gameObject.layer));
        Assert.True(lv.Find("Water/Collision").GetComponent<PolygonCollider2D>().isTrigger);
        Assert.Null(lv.Find("Sensor/Ground02"));
        // The player's FP reference is expected to be the very component on the false platform's
        // collision, not another instance.
        Assert.Same(p.FP, lv.Find("FalsePlatform/Collision").GetComponent<FalsePlataform>());

        Transform flames = lv.Find("Flames");
        Assert.False(flames.Find("Flame01").GetComponentInChildren<MeshRenderer>().enabled);
        // The flame clone sits at the marker position shifted by (1.49, -0.4), so the marker at
        // (3, 5) gives (4.49, 4.6).
        Assert.Equal(new Vector3(4.49f, 4.6f, 0), flames.Find("Flame(Clone)").localPosition);
        CheckPoint[] cps = Flames();
        // Of the two CheckPoint components under Flames, only the later one is expected to have
        // Second set, and the trigger box is expected to be 2 by 2.
        Assert.Equal(new[] { false, true }, cps.Select(c => c.Second));
        Assert.Equal(new Vector2(2, 2), cps[0].GetComponent<BoxCollider2D>().size);

        // The assertions treat index 0 as TopLeft, which takes its frames from SurfaceLeft, and
        // indexes 1 and 2 as using the shared SurfaceWaterFrames sprites.
        AnimWaterSurface[] surfaces = lv.Find("WaterTop").gameObject.GetComponentsInChildren<AnimWaterSurface>();
        Assert.Equal(3, surfaces.Length);
        Assert.Same(Resources.Load("SurfaceWaterFrames/SurfaceLeft/002"), surfaces[0].WaterTopSprites[1]);
        Assert.Same(Resources.Load("SurfaceWaterFrames/003"), surfaces[1].WaterTopSprites[2]);
        Assert.Same(((GameObject)Resources.Load("FBXQuad")).GetComponent<MeshFilter>().sharedMesh, surfaces[2].GetComponent<MeshFilter>().mesh);
        Material tile = surfaces[2].GetComponent<MeshRenderer>().material;
        Assert.Same(surfaces[2].WaterTopSprites[0], tile.mainTexture);
        // Four frames are enough for the tile texture to move from sprite 0 to sprite 1.
        Engine.Frames(4);
        Assert.Same(surfaces[2].WaterTopSprites[1], tile.mainTexture);

        // The LevelPrefabCreator clone exists after the first frame and is expected to be
        // destroyed within ten more.
        Assert.NotNull(GameObject.Find("LevelPrefabCreator(Clone)"));
        Engine.Frames(10);
        Assert.Null(GameObject.Find("LevelPrefabCreator(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    // ---- coins, orbs and bottles ----

    [Fact]
    public void LootCoinPickedUpIsSavedShownWithThePickupEffect()
    {
        // The Bat's LootSpawn sits at x 0.5, and the coin that Spawn drops is expected to be
        // picked up within three frames.
        Level(level => Scenes.Add<LootSpawn>(Scenes.Obj("Bat")).transform.position = new Vector3(0.5f, 0, 0));
        GameObject.Find("Bat").GetComponent<LootSpawn>().Spawn();
        Engine.Frames(3);
        Assert.Null(GameObject.Find("GoldCoin(Clone)"));
        // The default save starts at 400 coins, as the menu tests show, so one loot coin makes
        // 410, and the kill is counted once.
        Assert.Equal("410", GameObject.Find("Canvas/Coins").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(410, Saved().TempCoin);
        Assert.Equal(1, GameObject.Find("Canvas").GetComponent<ManagerUI>().NKilledMonster);
        GameObject effect = GameObject.Find("GetCoinEffect(Clone)");
        // The pickup effect plays one sound at volume 0.6, hides its sprite within 14 frames and
        // is destroyed within 30 more.
        Assert.Equal(1, effect.GetComponent<AudioSource>().OneShots);
        Assert.Equal(0.6f, effect.GetComponent<AudioSource>().volume);
        Engine.Frames(14);
        Assert.False(effect.GetComponent<SpriteRenderer>().enabled);
        Engine.Frames(30);
        Assert.Null(GameObject.Find("GetCoinEffect(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BossDropsACoinEachTenthOfASecondWorthFifteenWithTheCoinUpgrade()
    {
        // Slot 0 gets TempCoinDrop 1 before the level loads, and ten SpecialSpawn calls, one per
        // frame, gain 30 coins: 400 + 30 = 430.
        Level(level => Scenes.Add<LootSpawn>(Scenes.Obj("Boss")).transform.position = new Vector3(0.5f, 0, 0), save => save.TempCoinDrop = 1);
        LootSpawn boss = GameObject.Find("Boss").GetComponent<LootSpawn>();
        for (int i = 0; i < 10; i++)
        {
            boss.SpecialSpawn();
            Engine.Frame();
        }
        Engine.Frames(3);
        Assert.Equal(430, Saved().TempCoin);
        // Boss drops are not counted as killed monsters.
        Assert.Equal(0, GameObject.Find("Canvas").GetComponent<ManagerUI>().NKilledMonster);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ManaOrbHomesToThePlayerAndFillsManaUpToTheCap()
    {
        // With mana set to 0 in the save and ManaIndex at 2, one orb raises it to 3 and fills the
        // bar, and a second orb at the cap is still destroyed but adds nothing.
        Player p = Level(level => { }, save => { save.TempSpell = 0; save.TempMana = 0; });
        p.ManaIndex = 2;
        UnityEngine.Object.Instantiate(Resources.Load("ManaOrb"), new Vector3(4, 3, 0), new Quaternion(0, 0, 0, 1));
        bool sparkles = false;
        // GameObject.Find only returns active objects, and the Brilho children start inactive, so
        // the check is OR-ed on every frame to catch the moment they show.
        for (int i = 0; i < 150; i++) { Engine.Frame(); sparkles |= GameObject.Find("Brilho") != null; }
        Assert.True(sparkles);
        Assert.Null(GameObject.Find("ManaOrb(Clone)"));
        Assert.Equal(3, p.ManaIndex);
        Assert.Equal(1f, GameObject.Find("Canvas/ManaMoldure/ManaBar").transform.localScale.x, 3);
        UnityEngine.Object.Instantiate(Resources.Load("ManaOrb"), new Vector3(-4, 3, 0), new Quaternion(0, 0, 0, 1));
        Engine.Frames(150);
        Assert.Null(GameObject.Find("ManaOrb(Clone)"));
        Assert.Equal(3, p.ManaIndex);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HeartBottleHealsBelowTheCapAndStaysWhenLifeIsFull()
    {
        // There are two bottles, at x 2 and x 5. With Life at 2, the first bottle heals to the cap
        // of 3. The second bottle is reached at full life, so it stays at x 5.
        Player p = Level(level => { Bottle(2); Bottle(5); });
        p.Life = 2;
        Game.Keys("RightArrow 10");
        Assert.Equal(3, p.Life);
        Assert.Equal(1f, GameObject.Find("Canvas/LifeMoldure/LifeBar").transform.localScale.x, 3);
        // A heart bottle pickup is expected to spawn the GetManaEffect prefab and play one sound.
        Assert.Equal(1, GameObject.Find("GetManaEffect(Clone)").GetComponent<AudioSource>().OneShots);
        Game.Keys("RightArrow 15");
        Assert.Equal(3, p.Life);
        Assert.Equal(5f, GameObject.Find("HeartBottle").transform.position.x);
        Assert.Empty(Engine.Errors);
    }

    // ---- keys and locked doors ----

    [Fact]
    public void KeyIsCountedAndOpensTheLockedDoorWhichTakesIt()
    {
        // The key is at x 6. The door is at x 3, with a solid 1 by 3 box and a wider 3 by 3
        // trigger, and OpenedDoor is the sprite it switches to.
        Level(level =>
        {
            GameObject key = Scenes.Obj("Key");
            key.transform.position = new Vector3(6, 0, 0);
            Scenes.Add<BoxCollider2D>(key).isTrigger = true;
            Scenes.Add<Key>(key).burst = Burst();
            GameObject door = Scenes.Obj("ClosedDoor");
            door.transform.position = new Vector3(3, 0, 0);
            Scenes.Add<SpriteRenderer>(door);
            Scenes.Add<BoxCollider2D>(door).size = new Vector2(1, 3);
            BoxCollider2D near = Scenes.Add<BoxCollider2D>(door);
            near.isTrigger = true;
            near.size = new Vector2(3, 3);
            Scenes.Add<ClosedDoor>(door).OpenedDoor = new Sprite();
        });
        ManagerUI ui = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        Player p = GameObject.Find("Player").GetComponent<Player>();
        GameObject door = GameObject.Find("ClosedDoor");
        Game.Keys("RightArrow 20");
        // GetComponent returns the first BoxCollider2D added, the solid one, which stays enabled
        // while the player has no key.
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);
        Game.Keys("RightArrow 10");
        Assert.Null(GameObject.Find("Key"));
        Assert.Equal(1, p.KeysNumber);
        Assert.True(ui.Keys.activeSelf);
        Assert.Equal("1", ui.KeysText.text);
        // Walking back into the door's trigger with the key disables the solid box, swaps the
        // sprite and uses up the key, so the player and UI counts drop to 0 and the keys panel
        // hides.
        Game.Keys("LeftArrow 10");
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        Assert.Same(door.GetComponent<ClosedDoor>().OpenedDoor, door.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new[] { 0, 0 }, new[] { p.KeysNumber, ui.KeysNumber });
        Assert.Equal("0", ui.KeysText.text);
        Assert.False(ui.Keys.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // ---- checkpoints and evil symbols ----

    [Fact]
    public void PlayerDyingAfterTheFirstCheckpointStartsThereWithTheBrokenSymbolKept()
    {
        Player p = Level(level => { Checkpoints(level, -10, -30); Scenes.Obj("CheckPoint"); }); // a scene object named CheckPoint
        ManagerUI ui = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        // Twenty-five steps left bring the player into the 6 by 4 trigger of the symbol at x -5,
        // which shows its balloon, and pressing A destroys the symbol.
        Game.Keys("LeftArrow 25");
        EvilSymbol near = SymbolAt(-5);
        Assert.True(near.BaloonDestroy.activeSelf);
        Game.Keys("A", "wait 5");
        Assert.True(near.Destroyed);
        Assert.True(near.Anim.GetBool("Destroy"));
        Assert.Equal(1, near.GetComponent<AudioSource>().OneShots);
        Assert.False(near.BaloonDestroy.activeSelf);
        Assert.Equal(1, ui.EvilSymbolCollecteds);
        // CollectedObjs index 1 lights for an evil symbol, while the prisoner test expects index 0
        // for a rescue.
        Assert.True(ui.CollectedObjs[1].gameObject.activeSelf);

        Game.Keys("LeftArrow 18");
        // The first checkpoint is stored as 1, and only its flame's child sprite is lit.
        Assert.Equal(1, PlayerPrefs.GetInt("CheckPoint"));
        Assert.Equal(new[] { true, false }, Flames().Select(f => f.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled));
        // Moving the spike collision onto the player kills it, and the loop then waits for two
        // scene loads, capped at 1000 frames so a missing reload cannot spin forever.
        GameObject.Find("Level/Spikes/Collision").transform.position = p.transform.position;
        int loads = 0;
        Engine.SceneLoaded += name => loads++;
        for (int i = 0; loads < 2 && i < 1000; i++) Engine.Frame();
        Assert.Equal("Level_A_001", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // The reload creates a new Player at the first flame, keeps the x -5 symbol destroyed with
        // its trigger off, and leaves the count of collected symbols at 1.
        Player again = GameObject.Find("Player").GetComponent<Player>();
        Assert.NotSame(p, again);
        Assert.Equal(Flames()[0].transform.position, again.transform.position);
        Assert.Equal(new[] { true, false, false }, new[] { -5f, -20f, -40f }.Select(x => SymbolAt(x).Destroyed));
        Assert.False(SymbolAt(-5).GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, GameObject.Find("Canvas").GetComponent<ManagerUI>().EvilSymbolCollecteds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SecondCheckpointIsStoredAsTwoAndTheReloadStartsThere()
    {
        // Walking left 143 steps passes the second checkpoint marker at x -30, whose flame is at x
        // -28.51, and the second checkpoint is stored as 2.
        Level(level => Checkpoints(level, -10, -30));
        Game.Keys("LeftArrow 143");
        Assert.Equal(2, PlayerPrefs.GetInt("CheckPoint"));
        Game.Keys("R");
        Assert.Equal(Flames()[1].transform.position, GameObject.Find("Player").transform.position);
        // After the reload, only the second flame's child sprite is lit.
        Assert.Equal(new[] { false, true }, Flames().Select(f => f.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RescuedPrisonerStaysFreedWhenTheLevelReloadsAtTheCheckpoint()
    {
        Prisioner prisoner = null;
        // The parts callback runs on every load, so the captured prisoner variable is reassigned
        // to the reloaded level's instance, and the asserts after R read that new object.
        Level(level => { Checkpoints(level, -10, -30); prisoner = Prisoner(-3, -7); });
        // The keys walk to the prisoner at x -3, free it with A, page through its dialogue, wait
        // for it to leave, then walk on to the first checkpoint.
        Game.Keys("LeftArrow 10", "A", "wait 3", "A", "A", "A", "wait 100", "LeftArrow 33");
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("CheckPoint"), PlayerPrefs.GetInt("PersonCaptured") });
        Game.Keys("R");
        Assert.True(prisoner.free);
        Assert.False(prisoner.gameObject.activeSelf);
        Assert.Null(GameObject.Find("BallonTalk(Clone)"));
        Assert.True(GameObject.Find("Canvas").GetComponent<ManagerUI>().PersonRescued);
        Assert.Empty(Engine.Errors);
    }

    // ---- prisoner ----

    [Fact]
    public void FreedPrisonerIsCountedTalksOpensTheDoorRunsOffAndReleasesThePlayer()
    {
        // The prisoner is at x 3 with its door at x 8, and a 4 by 2 Hint trigger at x 3 has a
        // BallonAnim and a child Ballon sprite.
        Player p = Level(level =>
        {
            Prisoner(3, 8);
            GameObject hint = Scenes.Obj("Hint");
            Scenes.Add<BoxCollider2D>(hint).isTrigger = true;
            hint.GetComponent<BoxCollider2D>().size = new Vector2(4, 2);
            Scenes.Add<BallonAnim>(hint);
            Scenes.Add<SpriteRenderer>(Scenes.Obj("Ballon", hint));
            hint.transform.position = new Vector3(3, 0, 0);
        });
        ManagerUI ui = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        Prisioner prisoner = GameObject.Find("Prisioner").GetComponent<Prisioner>();
        MetalDoor door = GameObject.Find("MetalDoor").GetComponent<MetalDoor>();
        Transform hintBallon = GameObject.Find("Hint/Ballon").transform;
        Game.Keys("RightArrow 10");
        Assert.True(hintBallon.GetComponent<SpriteRenderer>().enabled);
        // The hint balloon is shown and moved off its starting height while the player stands in
        // the trigger.
        Assert.NotEqual(0f, hintBallon.localPosition.y);

        Game.Keys("A", "wait 3");
        Assert.Equal("Free", prisoner.GetComponent<Animator>().PlayedState(0));
        // PrisionerA takes 2, the ID the Prisoner helper gives, and PrisionerB stays at -1.
        Assert.Equal(new[] { 2, -1 }, new[] { ui.PrisionerA, ui.PrisionerB });
        Assert.True(ui.PersonRescued);
        Assert.True(ui.CollectedObjs[0].gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("burst(Clone)"));
        TextMeshPro text = GameObject.Find("BallonTalk(Clone)/Ballon/Text").GetComponent<TextMeshPro>();
        Assert.Equal("Thank you sir!...", text.text);
        Assert.Null(GameObject.Find("BallonHelp(Clone)"));
        // Only the keyboard continue hint is expected to remain, and the gamepad one is removed.
        Assert.NotNull(GameObject.Find("BallonTalk(Clone)/Continue/Keyboard"));
        Assert.Null(GameObject.Find("BallonTalk(Clone)/Continue/Gamepad"));

        float x = p.transform.position.x;
        Game.Keys("RightArrow 10", "A");
        // During dialogue, right-arrow input leaves the player's x unchanged.
        Assert.Equal(x, p.transform.position.x);
        Assert.Equal("When I was kidnapped, they stole my family's emerald medallion ...", text.text);
        Game.Keys("A", "A");
        Assert.True(prisoner.EndDialogue);
        Assert.Null(GameObject.Find("BallonTalk(Clone)"));
        // The metal door is open 25 frames after the dialogue ends, and by 75 frames later it has
        // closed again, the prisoner runs and the player is released.
        Game.Keys("wait 25");
        Assert.True(door.Opened);
        Game.Keys("wait 75");
        Assert.Equal("Run", prisoner.GetComponent<Animator>().PlayedState(0));
        Assert.False(door.Opened);
        Assert.False(p.Talking);
        Game.Keys("RightArrow 30", "wait 60");
        Assert.True(p.transform.position.x > x + 5);
        Assert.False(hintBallon.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(GameObject.Find("Prisioner"));
        Assert.Empty(Engine.Errors);
    }

    // ---- level parts and prefabs, as the scenes and prefabs have them ----

    /// <summary>Level_A_001 as the example sets it up, plus the parts a job adds to "Level", on every load.</summary>
    internal static Player Level(Action<GameObject> parts, Action<SaveLoad> save = null)
    {
        // Each call gets its own data folder under the temp path, so saves and prefs do not carry
        // over between tests.
        Scenes.Install(Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName()));
        Engine.Output = null;
        // The prefabs are registered before the scene loads, so Resources.Load calls for these
        // names, like the orb test's own, can find them.
        Prefabs();
        if (save != null)
        {
            // Slot 0 is loaded, edited by the callback and written back before the scene loads, so
            // the level reads the edited values.
            SaveLoad slot = new GameObject("Slot").AddComponent<SaveLoad>();
            slot.LoadFile(0);
            save(slot);
            slot.SaveFile(0);
        }
        // The setup callback rebuilds the level and then calls parts on every load of Level_A_001,
        // so reloads after death or R contain the same parts.
        Engine.SetUp("Level_A_001", () => { Scenes.Level(); parts(GameObject.Find("Level")); });
        Engine.LoadScene("Level_A_001");
        // One frame lets the scene start before the Player is looked up.
        Engine.Frame();
        return GameObject.Find("Player").GetComponent<Player>();
    }

    /// <summary>
    /// The slot is read back from file on a new object each time, so it shows what the game has
    /// written, not a cached copy.
    /// </summary>
    static SaveLoad Saved()
    {
        SaveLoad slot = new GameObject("Slot").AddComponent<SaveLoad>();
        slot.LoadFile(0);
        return slot;
    }

    /// <summary>The Resources prefabs of the pickups: coin and orb with its sparkles, pickup effects, burst.</summary>
    static void Prefabs()
    {
        Engine.Register("burst", Burst());
        foreach (string effect in new[] { "GetCoinEffect", "GetManaEffect" })
        {
            GameObject go = Scenes.Obj(effect);
            Scenes.Add<AudioSource>(go);
            Scenes.Add<SpriteRenderer>(go);
            // The coin effect gets three clips and the mana effect one.
            Scenes.Add<GetCoinEffect>(go).Sound = Scenes.Clips(effect == "GetCoinEffect" ? 3 : 1);
            Engine.Register(effect, Engine.Asset(go));
        }
        foreach (string coin in new[] { "GoldCoin", "ManaOrb" })
        {
            GameObject go = Scenes.Obj(coin);
            Scenes.Add<Rigidbody2D>(go);
            Scenes.Add<SpriteRenderer>(go);
            Scenes.Add<BoxCollider2D>(go).isTrigger = true;
            Coin c = Scenes.Add<Coin>(go);
            // IsOrb and ManaOrb are both true only for the orb, which gets two Brilho children,
            // while the coin gets none.
            c.IsOrb = c.ManaOrb = coin == "ManaOrb";
            c.Brilhos = new GameObject[c.IsOrb ? 2 : 0];
            for (int i = 0; i < c.Brilhos.Length; i++)
            {
                c.Brilhos[i] = Scenes.Obj("Brilho", go, null, 0, false);
                Scenes.Add<Animator>(c.Brilhos[i]);
                Scenes.Add<BrilhoOrb>(c.Brilhos[i]);
            }
            Engine.Register(coin, Engine.Asset(go));
        }
    }

    /// <summary>
    /// The same burst asset is registered as "burst" and also set as the key's burst.
    /// </summary>
    static GameObject Burst()
    {
        GameObject go = Scenes.Obj("burst");
        Scenes.Add<SpriteRenderer>(go);
        return Engine.Asset(go);
    }

    static void Bottle(float x)
    {
        GameObject go = Scenes.Obj("HeartBottle");
        go.transform.position = new Vector3(x, 0, 0);
        Scenes.Add<SpriteRenderer>(go);
        Scenes.Add<BoxCollider2D>(go).isTrigger = true;
        Manabottle bottle = Scenes.Add<Manabottle>(go);
        // BottleType 1 is the type the heal test relies on for the HeartBottle.
        bottle.BottleType = 1;
        bottle.Audio = new AudioClip();
    }

    /// <summary>A prisoner in its cell with the talk and help balloons, and the metal door it runs through.</summary>
    static Prisioner Prisoner(float x, float doorX)
    {
        // The MetalDoor has a Collider child and a LeverDoor child that serves as its Door sprite,
        // and it is positioned after its children are added so they move with it.
        GameObject door = Scenes.Obj("MetalDoor");
        MetalDoor md = Scenes.Add<MetalDoor>(door);
        Scenes.Add<BoxCollider2D>(Scenes.Obj("Collider", door));
        md.Door = Scenes.Obj("LeverDoor", door);
        Scenes.Add<SpriteRenderer>(md.Door);
        md.WhiteMaterial = new Material();
        door.transform.position = new Vector3(doorX, 0, 0);

        GameObject ballon = Scenes.Obj("BallonTalk");
        Scenes.Add<CharTalkA>(ballon);
        Scenes.Add<BallonTalk>(ballon);
        Scenes.Add<TextMeshPro>(Scenes.Obj("Text", Scenes.Obj("Ballon", ballon)));
        GameObject buttons = Scenes.Obj("Continue", ballon);
        foreach (string b in new[] { "Gamepad", "Keyboard", "Touch" }) Scenes.Obj(b, buttons);
        GameObject help = Scenes.Obj("BallonHelp");
        Scenes.Add<SpriteRenderer>(help);

        GameObject go = Scenes.Obj("Prisioner");
        go.transform.position = new Vector3(x, 0, 0);
        Scenes.Add<Animator>(go);
        Scenes.Add<SpriteRenderer>(go);
        BoxCollider2D box = Scenes.Add<BoxCollider2D>(go);
        box.isTrigger = true;
        box.size = new Vector2(1.5f, 2);
        Prisioner pr = Scenes.Add<Prisioner>(go);
        pr.ID = 2;
        pr.Posicao = 1;
        pr.Free = new Sprite();
        pr.Door = door;
        // Both balloons go through Engine.Asset, and the tests later find their instances under
        // the "(Clone)" names.
        pr.BallonPrefab = Engine.Asset(ballon);
        pr.BallonHelpPrefab = Engine.Asset(help);
        return pr;
    }

    /// <summary>A "Flames/*" marker of the tiled level (a quad the constructor hides).</summary>
    static void Marker(GameObject level, string name, float x, float y)
    {
        // Transform.Find returns null when Flames is missing, so the first marker creates the
        // parent and later markers share it.
        Transform flames = level.transform.Find("Flames") ?? Scenes.Obj("Flames", level).transform;
        GameObject marker = Scenes.Obj(name, flames.gameObject);
        Scenes.Add<MeshRenderer>(Scenes.Obj("Quad", marker));
        marker.transform.localPosition = new Vector3(x, y, 0);
    }

    /// <summary>Two checkpoint markers (flames at x + 1.49) and the three evil symbols that a level with checkpoints has.</summary>
    internal static void Checkpoints(GameObject level, float first, float second)
    {
        // With markers at y 0.4 and the flame shift of (1.49, -0.4), the markers at -10 and -30
        // give flames at (-8.51, 0) and (-28.51, 0).
        Marker(level, "CheckPoint01", first, 0.4f);
        Marker(level, "CheckPoint02", second, 0.4f);
        // The symbols sit at x -5, -20 and -40, and SymbolAt finds them by these exact values.
        foreach (float x in new[] { -5f, -20f, -40f }) Symbol(x);
    }

    static EvilSymbol Symbol(float x)
    {
        // The ESymbol tag is what SymbolAt searches for.
        GameObject root = Scenes.Obj("EvilSymbol", null, "ESymbol");
        EvilSymbol es = Scenes.Add<EvilSymbol>(root);
        Scenes.Add<AudioSource>(root);
        es.DestroySound = new AudioClip();
        // The root's 6 by 4 trigger is the wider range that shows the balloon, while the Sprite
        // child has its own trigger.
        BoxCollider2D near = Scenes.Add<BoxCollider2D>(root);
        near.isTrigger = true;
        near.size = new Vector2(6, 4);
        Scenes.Obj("BaloonDestroy", root).transform.localPosition = new Vector3(0, 2, 0);
        GameObject sprite = Scenes.Obj("Sprite", root);
        Scenes.Add<Animator>(sprite);
        Scenes.Add<BoxCollider2D>(sprite).isTrigger = true;
        Scenes.Add<BodyEvilSymbol>(sprite).ES = es;
        root.transform.position = new Vector3(x, 0, 0);
        return es;
    }

    static CheckPoint[] Flames()
    {
        // The lookup goes by path each time, because references held from before a reload point to
        // destroyed objects.
        return GameObject.Find("Level/Flames").GetComponentsInChildren<CheckPoint>();
    }

    static EvilSymbol SymbolAt(float x)
    {
        // Single throws unless exactly one symbol matches, and exact float equality works because
        // positions come from the same literals.
        return GameObject.FindGameObjectsWithTag("ESymbol").Select(s => s.GetComponent<EvilSymbol>()).Single(s => s.transform.position.x == x);
    }
}
