/*
 * Drives level scenes through key presses and frame waits, then checks the HUD, the victory panel,
 * the saved slot, pause and volume prefs, tutorial hints, chests, the kill-counter arena and the
 * end scene. Each test starts with Game.Start, which loads the scene in a fresh temporary data
 * folder. Helpers build extra scene objects with Scenes before the next Engine.Frame, so their
 * Start runs with the fields already set. Saved reads the slot back with a separate SaveLoad, so
 * assertions see what reached the file and not the canvas's in-memory fields. Most tests end by
 * requiring Engine.Errors to be empty.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Level HUD, level end, pause, tutorials, chests, kill-counter arena and the special scene.</summary>
public class LevelHudTests
{
    /// <summary>
    /// Looked up by name on every access, so after a Reload it returns the new scene's canvas
    /// rather than one from the unloaded scene.
    /// </summary>
    static GameObject Canvas { get { return GameObject.Find("Canvas"); } }
    static ManagerUI Hud { get { return Canvas.GetComponent<ManagerUI>(); } }
    /// <summary>
    /// Also resolved on each access, because a scene load replaces the player object.
    /// </summary>
    static Player Hero { get { return GameObject.Find("Player").GetComponent<Player>(); } }
    /// <summary>
    /// Transform.Find also reaches inactive children, unlike GameObject.Find, so panels that start
    /// hidden can still be fetched and checked with activeSelf.
    /// </summary>
    static GameObject Ui(string path) { return Canvas.transform.Find(path).gameObject; }
    static string Text(string path) { return Ui(path).GetComponent<TextMeshProUGUI>().text; }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>The slot as the file holds it, read by a fresh SaveLoad.</summary>
    static SaveLoad Saved(int slot = 0)
    {
        // A new object named SaveProbe gets its own SaveLoad, so LoadFile fills fields from the
        // file alone, separate from the canvas's Temp fields.
        SaveLoad sl = new GameObject("SaveProbe").AddComponent<SaveLoad>();
        sl.LoadFile(slot);
        return sl;
    }

    /// <summary>Loads a level again as a scene load does; `before` sets inspector fields before Start.</summary>
    static void Reload(string scene = "Level_A_001", System.Action before = null)
    {
        // The order matters: load the scene, run `before`, then step one frame, so the fields set
        // in `before` are in place when Start runs during that frame.
        Engine.LoadScene(scene);
        if (before != null) before();
        Engine.Frame();
    }

    /// <summary>
    /// Builds one input line, for example Walk("RightArrow", 60) sends "RightArrow 60".
    /// </summary>
    static void Walk(string key, int frames) { Game.Keys(key + " " + frames); }

    // ---- level HUD from the save ----

    [Fact]
    public void HudShowsTheSlotsLifeManaGoldenWeaponSpellCoinsAndArrows()
    {
        // With the default slot, the upgrade frames stay hidden, the life bar is at scale 1 and
        // the coin text reads 400.
        Game.Start("Level_A_001");
        Assert.False(Ui("ManaMoldure").activeSelf);
        Assert.False(Ui("GoldenMoldure").activeSelf);
        Assert.False(Ui("WeaponMoldure").activeSelf);
        Assert.Equal(1f, Hud.LifeBar.rectTransform.localScale.x, 3);
        Assert.Equal("400", Text("Coins"));

        SaveLoad sl = Canvas.GetComponent<SaveLoad>();
        // Level 1 upgrades, weapon 2 and 777 coins are written to slot 0, then the level is
        // reloaded so the HUD builds from that file.
        sl.TempLife = 1; sl.TempMana = 1; sl.TempGolden = 1; sl.TempWeapon = 2; sl.TempSpell = 1; sl.TempCoin = 777;
        sl.SaveFile(0);
        // PCVersion is cleared before Start so the touch buttons ShootBtn and GoldenBtn should
        // appear.
        Reload(before: () => Hud.PCVersion = false);
        // Two extra frames let the HUD apply the loaded values before the checks.
        Game.Keys("wait 2");

        // Life level 1 widens the bar from 1 to 4/3, about 1.333, compared to three decimals.
        Assert.Equal(4f / 3, Hud.LifeBar.rectTransform.localScale.x, 3);
        // The frame sprite is expected to be the one at index 1, matching the saved level.
        Assert.Same(Hud.LifeMoldures[1], Ui("LifeMoldure").GetComponent<Image>().sprite);
        Assert.True(Ui("ManaMoldure").activeSelf);
        Assert.Same(Hud.ManaLines[1], Ui("ManaMoldure").GetComponent<Image>().sprite);
        Assert.Equal(4f / 3, Hud.ManaBar.rectTransform.localScale.x, 3);
        // Golden level 1 is expected to light the first two of the three icons.
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(Hud.GoldenIcons, g => g.gameObject.activeSelf));
        Assert.Same(Hud.GoldenMoldures[1], Ui("GoldenMoldure").GetComponent<Image>().sprite);
        Assert.True(Ui("WeaponMoldure").activeSelf);
        Assert.True(Ui("SpellMoldure").activeSelf);
        Assert.True(Ui("ShootBtn").activeSelf);
        Assert.True(Ui("GoldenBtn").activeSelf);
        Assert.Equal("777", Text("Coins"));

        // Two Q presses cycle to AttackID 2, and that weapon shows the arrow counter.
        Game.Keys("Q", "Q");
        Assert.Equal(2, Hero.AttackID);
        Assert.True(Ui("WeaponMoldure/NArrow").activeSelf);
        // One shot with A, then 20 frames; the counter is expected to read 9.
        Game.Keys("A", "wait 20");
        Assert.Equal("9", Text("WeaponMoldure/NArrow"));
        Assert.Empty(Engine.Errors);
    }

    // ---- level end through the GoPlate ----

    [Fact]
    public void GoPlateWinsTheLevelSavesProgressAndEnterGoesToTheNextLevel()
    {
        Game.Start("Level_A_001");
        // Set before walking, so the GoPlate records two symbols and a rescued person.
        Hud.EvilSymbolCollecteds = 2;
        Hud.PersonRescued = true;
        // Sixty frames of walking right carry the player onto the GoPlate.
        Walk("RightArrow", 60);
        Assert.True(Hud.LevelCompleted);
        Assert.False(Canvas.GetComponent<PlayerBtns>().enabled);
        Assert.Equal(1, Hero.GetComponentInChildren<Animator>().GetInteger("Winning"));
        // The analytics record must hold a LevelComplete event with Level_ID 1.
        Assert.Contains(UnityEngine.Analytics.AnalyticsEvent.Sent, e => e.Key == "LevelComplete" && (int)e.Value["Level_ID"] == 1);
        // The panel does not appear at the moment of winning.
        Assert.False(Ui("PannelVictory").activeSelf);

        // After 80 more frames the panel is up, with its PC child because PCVersion keeps its
        // default here.
        Game.Keys("wait 80");
        Assert.True(Ui("PannelVictory").activeSelf);
        Assert.True(Ui("PannelVictory/PC").activeSelf);
        Assert.False(Ui("PannelVictory/Mobile").activeSelf);
        Assert.Equal("400", Text("PannelVictory/Background/Coins/CoinsFinal"));
        Assert.Equal("0", Text("PannelVictory/Background/Monsters/KilledMonsters"));
        Assert.True(Ui("PannelVictory/SpecialItems/Special0").activeSelf);
        Assert.True(Ui("PannelVictory/SpecialItems/Special2").activeSelf);
        Assert.False(Ui("PannelVictory/SpecialItems/Special3").activeSelf);

        // The file is expected to hold reached level 2, two symbols and the person at index 0 of
        // world A, a spell still at 0 and a play time above one second.
        SaveLoad saved = Saved();
        Assert.Equal(2, saved.TemporaryLevelReached);
        Assert.Equal(2, saved.TempSigA[0]);
        Assert.Equal(1, saved.TempPerA[0]);
        Assert.Equal(0, saved.TempSpell);
        Assert.True(saved.TemporaryTime > 1f);
        // Winning leaves the CheckPoint pref at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("CheckPoint"));

        // Return goes to LoadingScene first; 110 frames later Level_A_002 is active and one
        // interstitial ad has been shown.
        Game.Keys("Return");
        Assert.Equal("LoadingScene", Scene);
        Game.Keys("wait 110");
        Assert.Equal("Level_A_002", Scene);
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Places the hero at x 11.5 instead of walking there, then waits the same 80 frames the panel
    /// needs.
    /// </summary>
    static void FinishLevel()
    {
        Hero.transform.position = new Vector3(11.5f, 0, 0);
        Game.Keys("wait 80");
        Assert.True(Ui("PannelVictory").activeSelf);
    }

    [Fact]
    public void VictoryKeyDRestartsTheLevelAndEscapeGoesToTheMenu()
    {
        Game.Start("Level_A_001");
        FinishLevel();
        // D restarts the same level through the loading screen, and the fresh scene has the panel
        // hidden.
        Game.Keys("D", "wait 110");
        Assert.Equal("Level_A_001", Scene);
        Assert.False(Ui("PannelVictory").activeSelf);

        FinishLevel();
        // Replaying level 1 keeps reached level at 2; it does not advance to 3.
        Assert.Equal(2, Saved().TemporaryLevelReached);
        Game.Keys("Escape", "wait 110");
        Assert.Equal("Menu", Scene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VictoryInWorldsBAndCSavesStarsAndPersonWhereTheMapReadsThem()
    {
        Game.Start("Level_A_001");
        // Registers the B and C scene names with the same level set-up, so they can be loaded.
        Engine.SetUp("Level_B_001", Scenes.Level);
        Engine.SetUp("BossC", Scenes.Level);
        SaveLoad sl = Canvas.GetComponent<SaveLoad>();
        // Reached level 12 and an earlier count of 3 at TempSigC[10] are saved first, so the next
        // wins can be compared against them.
        sl.TemporaryLevelReached = 12; sl.TempSigC[10] = 3;
        sl.SaveFile(0);

        // The A set-up stands in for B and C scenes: only the victory's own scripts must run clean there.
        System.Action noOffer = () => Hud.ShowPanelSpecialOffer = true;
        // `noOffer` runs before Start on each reload and sets ShowPanelSpecialOffer.
        Reload("Level_B_001", noOffer);
        Hud.EvilSymbolCollecteds = 2;
        Hud.PersonRescued = true;
        FinishLevel();
        SaveLoad saved = Saved();
        // A win in world B moves reached level from 12 to 13 and stores its symbols and person at
        // index 0 of the B arrays, leaving B index 1 and A index 0 at zero.
        Assert.Equal(13, saved.TemporaryLevelReached);
        Assert.Equal(2, saved.TempSigB[0]);
        Assert.Equal(1, saved.TempPerB[0]);
        Assert.Equal(0, saved.TempSigB[1] + saved.TempPerB[1] + saved.TempSigA[0]);

        Reload("BossC", noOffer);
        Hud.EvilSymbolCollecteds = 1;
        Hud.PersonRescued = true;
        // BossC is won with one symbol, yet index 10 keeps the earlier 3, so a lower count does
        // not replace a higher one; reached level stays 13.
        FinishLevel();
        saved = Saved();
        Assert.Equal(3, saved.TempSigC[10]);
        Assert.Equal(1, saved.TempPerC[10]);
        Assert.Equal(13, saved.TemporaryLevelReached);
        // Only errors whose stack trace passes through ManagerUI or GoPlate fail this test.
        Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("ManagerUI") || e.StackTrace.Contains("GoPlate"));
    }

    // ---- pause and audio options ----

    [Fact]
    public void PauseStopsTimeAndOptionsKeysStoreTheVolumes()
    {
        Game.Start();
        // Menu keys lead into the level; after 60 frames Return opens the pause panel.
        Game.Keys("Return", "Return", "Talia", "Return", "Return", "wait 60");
        Game.Keys("Return");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Ui("PannelPause").activeSelf);
        Vector3 at = Hero.transform.position;
        // With time scale at 0, ten frames of walking must not move the hero.
        Game.Keys("RightArrow 10");
        Assert.Equal(at, Hero.transform.position);

        Game.Keys("DownArrow", "Return");
        Assert.True(Ui("PannelOptions").activeSelf);
        Slider music = Ui("PannelOptions/MusicSlider").GetComponent<Slider>(), sfx = Ui("PannelOptions/SoundFxSlider").GetComponent<Slider>();
        // The sliders open at 0.5 for music and 0.6 for effects.
        Assert.Equal(new[] { 0.5f, 0.6f }, new[] { music.value, sfx.value });
        // Worked through: RightArrow takes music from 0.5 to 0.6, DownArrow moves to the effects
        // slider, and two LeftArrow presses take it from 0.6 to 0.4; Escape closes the panel, and
        // the prefs then hold both values.
        Game.Keys("RightArrow", "DownArrow", "LeftArrow", "LeftArrow", "Escape");
        Assert.False(Ui("PannelOptions").activeSelf);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("MusicVolume"), 3);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("SFXVolume"), 3);

        Game.Keys("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Ui("PannelPause").activeSelf);
        // Leaving pause restores time scale 1, and the camera's AudioSource plays at the stored
        // music volume.
        Assert.Equal(0.6f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume, 3);

        // Restart from pause; after the reload both prefs and the camera volume keep 0.6 and 0.4.
        Game.Keys("Return", "DownArrow", "DownArrow", "Return", "wait 60");
        Assert.Equal("Level_A_001", Scene);
        Assert.Equal(new[] { 0.6f, 0.4f }, new[] { PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SFXVolume") });
        Assert.Equal(0.6f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseRestartAndMainMenuGoThroughTheLoadingScreen()
    {
        Game.Start("Level_A_001");
        // Walk, pause, then two downs to restart; time scale is back to 1 before the loading
        // scene.
        Game.Keys("RightArrow 10", "Return", "DownArrow", "DownArrow", "Return");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("LoadingScene", Scene);
        Game.Keys("wait 60");
        Assert.Equal("Level_A_001", Scene);
        // The restarted level puts the hero back at x 0, not where the walk ended.
        Assert.Equal(0f, Hero.transform.position.x, 3);

        // CheckPoint is set to 1 so the check below shows that going to the main menu clears it.
        PlayerPrefs.SetInt("CheckPoint", 1);
        Game.Keys("Escape", "DownArrow", "DownArrow", "DownArrow", "Return", "wait 60");
        Assert.Equal("Menu", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("CheckPoint"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void VolumeSlidersStoreThePrefsAndSetTheMusicLive()
    {
        Game.Start("Level_A_001");
        PlayerPrefsManager prefs = Canvas.GetComponent<PlayerPrefsManager>();
        // The PlayerPrefsManager setters are expected to update both the stored prefs and the
        // manager's own fields.
        prefs.SetSFXVolume(0.2f);
        prefs.SetMusicVolume(0.3f);
        Assert.Equal(new[] { 0.2f, 0.3f }, new[] { PlayerPrefs.GetFloat("SFXVolume"), PlayerPrefs.GetFloat("MusicVolume") });
        Assert.Equal(new[] { 0.2f, 0.3f }, new[] { prefs.SFXVolume, prefs.MusicVolume });

        Ui("PannelOptions/MusicSlider").GetComponent<Slider>().value = 0.9f;
        // SetMusicVolume reads the slider and changes the camera music at once, with no need to
        // close the panel.
        Canvas.GetComponent<PauseManager>().SetMusicVolume();
        Assert.Equal(0.9f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume, 3);
    }

    // ---- tutorial zones ----

    /// <summary>The level's "Tutorials" hints and one hint zone (TriggerTutorial) at x.</summary>
    static TriggerTutorial TutorialZone(int nTut, float x)
    {
        // Builds Tutorials with PC and Mobile groups, each holding six named hints that carry an
        // Image and an ImageB.
        GameObject tutorials = Scenes.Obj("Tutorials");
        foreach (string version in new[] { "PC", "Mobile" })
        {
            GameObject v = Scenes.Obj(version, tutorials);
            foreach (string hint in new[] { "Jump", "DoubleJump", "Attack", "SlideDown", "Fireball", "Golden" })
            {
                GameObject h = Scenes.Obj(hint, v);
                Scenes.Add<Image>(Scenes.UI("Image", h));
                Scenes.Add<Image>(Scenes.UI("ImageB", h));
            }
        }
        // The zone's button sprite arrays have three entries each, except the down button with
        // two.
        TriggerTutorial zone = Scenes.Add<TriggerTutorial>(Trigger("TriggerTutorial", x));
        zone.NTut = nTut;
        zone.ImageJumpBtn = Scenes.Sprites(3); zone.ImageAttackBtn = Scenes.Sprites(3);
        zone.ImageFireBallBtn = Scenes.Sprites(3); zone.ImageGoldenBtn = Scenes.Sprites(3);
        zone.ImageDownBtn = Scenes.Sprites(2);
        return zone;
    }

    /// <summary>
    /// A 2D trigger box at (x, 0), `width` wide and 3 tall.
    /// </summary>
    static GameObject Trigger(string name, float x, float width = 1)
    {
        GameObject go = Scenes.Obj(name);
        go.transform.position = new Vector3(x, 0, 0);
        BoxCollider2D box = Scenes.Add<BoxCollider2D>(go);
        box.isTrigger = true;
        box.size = new Vector2(width, 3);
        return go;
    }

    /// <summary>
    /// Searches through the Tutorials transform, so hints that are inactive are still found.
    /// </summary>
    static GameObject Hint(string path) { return GameObject.Find("Tutorials").transform.Find(path).gameObject; }

    [Fact]
    public void TutorialZoneShowsTheKeyboardHintWhileThePlayerIsInside()
    {
        Game.Start("Level_A_001");
        // Zone 2 at x 4 is expected to drive the PC Attack hint.
        TriggerTutorial zone = TutorialZone(2, 4);
        Game.Keys("wait 1");
        Assert.False(Hint("PC/Attack").activeSelf);
        Assert.False(Hint("Mobile").activeSelf);

        Walk("RightArrow", 20);
        Assert.True(Hint("PC/Attack").activeSelf);
        // The hint image shows sprite index 1 of the zone's attack sprites.
        Assert.Same(zone.ImageAttackBtn[1], Hint("PC/Attack/Image").GetComponent<Image>().sprite);
        // Twenty more frames carry the hero out of the zone, and the hint hides again.
        Walk("RightArrow", 20);
        Assert.False(Hint("PC/Attack").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FireballAndGoldenZonesGrantTheirAbility()
    {
        Game.Start("Level_A_001");
        // Zone 4 grants ManaIndex 3 and shows the mana frame but writes no spell to the file.
        TutorialZone(4, 4);
        Walk("RightArrow", 20);
        Assert.True(Hint("PC/Fireball").activeSelf);
        Assert.Equal(3, Hero.ManaIndex);
        Assert.Equal(0, Saved().TempSpell);
        Assert.True(Ui("ManaMoldure").activeSelf);

        // Both version flags are cleared before Start, so the Mobile hints are used.
        Reload(before: () => { GameObject.Find("VersionManager").GetComponent<VersionManager>().PC = false; Hud.PCVersion = false; });
        TutorialZone(5, 4);
        Walk("RightArrow", 20);
        Assert.True(Hint("Mobile/Golden").activeSelf);
        // Zone 5 grants Golden 1 in play, while the saved golden level stays 0.
        Assert.Equal(1, Hero.Golden);
        Assert.Equal(0, Saved().TempGolden);
        Assert.True(Ui("GoldenMoldure").activeSelf);
        Assert.True(Ui("GoldenBtn").activeSelf);
        Game.Keys("wait 5");
        // Inside the zone the GoldenBtn is expected at scale 1.2, and back at 1 after the hero
        // leaves.
        Assert.Equal(1.2f, Ui("GoldenBtn").transform.localScale.x, 3);
        Walk("RightArrow", 20);
        Assert.False(Hint("Mobile/Golden").activeSelf);
        Assert.Equal(1f, Ui("GoldenBtn").transform.localScale.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewWeaponZoneTellsToChangeWeaponThenToUseTheAxe()
    {
        Game.Start("Level_A_001");
        SaveLoad sl = Canvas.GetComponent<SaveLoad>();
        // Weapon 1 is saved first so Q has a weapon to switch to.
        sl.TempWeapon = 1;
        sl.SaveFile(0);
        Reload();
        GameObject canvas = Scenes.Obj("CanvasNewWeapon");
        Scenes.Obj("ChangeWeapon", canvas);
        Scenes.Obj("UseAxe", canvas);
        // The new-weapon zone sits at x 4 and owns the canvas with both hint objects.
        Scenes.Add<TutorialNewWeapon>(Trigger("TutorialNewWeapon", 4)).CanvasNewWeapon = canvas;
        Game.Keys("wait 1");
        Assert.False(canvas.activeSelf);

        Walk("RightArrow", 20);
        Assert.True(canvas.activeSelf);
        Assert.True(canvas.transform.Find("ChangeWeapon").gameObject.activeSelf);
        Assert.False(canvas.transform.Find("UseAxe").gameObject.activeSelf);
        // Pressing Q inside the zone swaps the ChangeWeapon hint for UseAxe.
        Game.Keys("Q", "wait 1");
        Assert.False(canvas.transform.Find("ChangeWeapon").gameObject.activeSelf);
        Assert.True(canvas.transform.Find("UseAxe").gameObject.activeSelf);
        Walk("RightArrow", 20);
        Assert.False(canvas.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // ---- chests ----

    static Bau Chest(float x)
    {
        // Each chest is a trigger with a closed sprite, an open sprite, an AudioSource, an open
        // sound and a Brilho child.
        GameObject go = Trigger("Bau", x);
        Scenes.Add<SpriteRenderer>(go).sprite = new Sprite();
        Bau bau = Scenes.Add<Bau>(go);
        bau.BauAberto = new Sprite();
        bau.ASource = Scenes.Add<AudioSource>(go);
        bau.SoundOpen = new AudioClip();
        bau.Brilho = Scenes.Obj("Brilho", go);
        return bau;
    }

    /// <summary>
    /// A chest counts as open when its renderer shows the exact BauAberto sprite object.
    /// </summary>
    static bool Opened(Bau bau) { return bau.GetComponent<SpriteRenderer>().sprite == bau.BauAberto; }

    [Fact]
    public void AttackingAChestGivesItsWeaponOrSpellSavesItAndShowsTheMessage()
    {
        Game.Start("Level_A_001");
        // Chests stand at x 3, 6 and -3; the one at 6 gives weapon 1 again.
        Bau weapon = Chest(3), owned = Chest(6), spell = Chest(-3);
        weapon.HasWeapon = true; weapon.WeaponID = 1;
        owned.HasWeapon = true; owned.WeaponID = 1;
        spell.HasSpell = true; spell.SpellID = 0;
        // Twelve frames reach the chest at x 3, where A opens it.
        Walk("RightArrow", 12);
        Game.Keys("A", "wait 20");
        Assert.True(Opened(weapon));
        // Brilho has been destroyed, and a destroyed Unity object converts to false.
        Assert.False(weapon.Brilho);
        // The open sound is played once as a one-shot.
        Assert.Equal(1, weapon.ASource.OneShots);
        Assert.Equal(1, Saved().TempWeapon);
        Assert.Equal(1, Hero.AttackID);
        Assert.True(Ui("WeaponMoldure").activeSelf);
        Assert.True(Ui("Message").activeSelf);
        Assert.Equal("You got a new weapon!", Text("Message/MessageText"));
        // After 140 frames the message closes and the hero is no longer talking.
        Game.Keys("wait 140");
        Assert.False(Ui("Message").activeSelf);
        Assert.False(Hero.Talking);

        // A chest with a weapon already owned still opens, but shows no message and leaves the
        // saved weapon at 1.
        Walk("RightArrow", 15);
        Game.Keys("A", "wait 1");
        Assert.True(Opened(owned));
        Assert.False(Ui("Message").activeSelf);
        Assert.Equal(1, Saved().TempWeapon);

        // Forty-two frames left reach the spell chest at x -3.
        Walk("LeftArrow", 42);
        Game.Keys("A", "wait 1");
        Assert.True(Opened(spell));
        // The spell chest gives ManaIndex 3 and shows its message, while the saved spell and mana
        // both read 0.
        Assert.Equal(new[] { 0, 0 }, new[] { Saved().TempSpell, Saved().TempMana });
        Assert.Equal(3, Hero.ManaIndex);
        Assert.True(Ui("ManaMoldure").activeSelf);
        Assert.Equal("You got a new spell!", Text("Message/MessageText"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RelicChestMarksThePieceAndStaysOpenWhenTheLevelLoadsAgain()
    {
        Game.Start("Level_A_001");
        Bau relic = Chest(3);
        relic.HasRelic = true; relic.RelicID = 1; relic.PieceID = 2;
        Walk("RightArrow", 12);
        Game.Keys("A", "wait 1");
        Assert.True(Opened(relic));
        // PieceID 2 is the index that becomes 1 in the saved horse-toy parts.
        Assert.Equal(1, Saved().TempPartsHorseToy[2]);
        Assert.True(Ui("Message").activeSelf);
        Assert.Equal("You got a relic piece!", Text("Message/MessageText"));
        // A second A press closes the relic message and ends talking.
        Game.Keys("A", "wait 1");
        Assert.False(Ui("Message").activeSelf);
        Assert.False(Hero.Talking);

        // After a reload, a chest with the same relic and piece starts open with its collider off,
        // while piece 1 stays closed.
        Reload();
        relic = Chest(3);
        relic.HasRelic = true; relic.RelicID = 1; relic.PieceID = 2;
        Bau other = Chest(-3);
        other.HasRelic = true; other.RelicID = 1; other.PieceID = 1;
        Game.Keys("wait 1");
        Assert.True(Opened(relic));
        Assert.False(relic.GetComponent<BoxCollider2D>().enabled);
        Assert.False(Opened(other));
        Assert.Empty(Engine.Errors);
    }

    // ---- kill-counter arena ----

    static KillCounter Arena(float x)
    {
        // The arena trigger is 4 wide, with two flames that each have an animated Fire child.
        KillCounter arena = Scenes.Add<KillCounter>(Trigger("KillCounter", x, 4));
        arena.Flames = new GameObject[2];
        for (int i = 0; i < 2; i++) Scenes.Add<Animator>(Scenes.Obj("Fire", arena.Flames[i] = Scenes.Obj("Flame" + i, arena.gameObject)));
        arena.Monsters = new[] { Engine.Asset(Scenes.Obj("Monster")) };
        GameObject effect = Scenes.Obj("SpawnEffect");
        Scenes.Add<AudioSource>(effect);
        Scenes.Add<MonsterSpawner>(effect).TeleportSound = new AudioClip();
        arena.MonsterSpawner = Engine.Asset(effect);
        arena.SpawnPoints = new Transform[2];
        // Spawn points sit at x and x + 8, so Arena(3) puts them at 3 and 11.
        for (int i = 0; i < 2; i++) (arena.SpawnPoints[i] = Scenes.Obj("SpawnPoint" + i).transform).position = new Vector3(x + 8 * i, 0, 0);
        GameObject door = Scenes.Obj("MetalDoor");
        Scenes.Obj("Collider", door);
        MetalDoor metal = Scenes.Add<MetalDoor>(door);
        metal.Door = Scenes.Obj("LeverDoor", door);
        Scenes.Add<SpriteRenderer>(metal.Door);
        metal.WhiteMaterial = new Material();
        arena.Door = new[] { door };
        // Two kills are needed, and reaching them opens the metal door.
        arena.MaxKillMonsters = 2;
        arena.OpenDoorOnFinish = true;
        return arena;
    }

    static void KillAMonster()
    {
        // A spawned monster carries Unity's "(Clone)" suffix on its name.
        GameObject monster = GameObject.Find("Monster(Clone)");
        Assert.Equal(11f, monster.transform.position.x, 3); // never at the spawn point next to the player
        // The extra frame lets the arena see the destroyed monster.
        Object.Destroy(monster);
        Game.Keys("wait 1");
    }

    [Fact]
    public void ArenaSpawnsMonstersCountsKillsAndOpensTheDoorAtTheTarget()
    {
        Game.Start("Level_A_001");
        KillCounter arena = Arena(3);
        // Fifteen frames of walking enter the arena, starting the battle.
        Walk("RightArrow", 15);
        Assert.True(arena.Active);
        Assert.True(Hero.InBattleCounter);
        // The first monster needs about 160 frames to appear.
        Game.Keys("wait 160");
        KillAMonster();
        Assert.Equal(1, arena.KilledMonsters);
        Assert.Equal(new[] { true, false }, System.Array.ConvertAll(arena.Flames, f => f.activeSelf));
        // With no second kill within 160 frames, the count drops back to 0 and the first flame
        // goes out.
        Game.Keys("wait 160");
        Assert.Equal(0, arena.KilledMonsters);
        Assert.False(arena.Flames[0].activeSelf);

        KillAMonster();
        Game.Keys("wait 100");
        // The second kill turns the second flame blue; 20 frames later the door is open and the
        // arena is disabled.
        KillAMonster();
        Assert.Equal(1, arena.Flames[1].GetComponentInChildren<Animator>().GetInteger("Blue"));
        Game.Keys("wait 20");
        Assert.True(arena.Door[0].GetComponent<MetalDoor>().Opened);
        Assert.False(arena.enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ArenaWaitsWhileEverySpawnPointIsNearThePlayer()
    {
        Game.Start("Level_A_001");
        KillCounter arena = Arena(3);
        Walk("RightArrow", 15);
        // Both spawn points now sit at x 3, next to the player.
        arena.SpawnPoints[1].position = arena.SpawnPoints[0].position;
        // Runs the frames on a background thread joined with a 10-second limit, so a hang fails
        // the test instead of blocking it.
        System.Threading.Thread run = new System.Threading.Thread(() => Game.Keys("wait 160")) { IsBackground = true };
        run.Start();
        Assert.True(run.Join(10000)); // no hang
        Assert.Null(GameObject.Find("SpawnEffect(Clone)"));
        // Moving one point to x 11 lets the spawn effect appear there on the next frame.
        arena.SpawnPoints[1].position = new Vector3(11, 0, 0);
        Game.Keys("wait 1");
        Assert.Equal(11f, GameObject.Find("SpawnEffect(Clone)").transform.position.x, 3);
    }

    // ---- the end special scene ----

    [Fact]
    public void SpecialSceneHidesTheHudRaisesTheCameraAndShowsTheLogo()
    {
        Game.Start("Level_A_001");
        // Face and Golden are added under the canvas so the scene has them to hide.
        Scenes.UI("Face", Canvas);
        Scenes.UI("Golden", Canvas);
        GameObject logo = Scenes.Obj("LOGO");
        Scenes.Add<Canvas>(logo);
        // The special trigger is at x 3 and 2 wide, with a CameraTarget child.
        SpecialScene special = Scenes.Add<SpecialScene>(Trigger("SpecialScene", 3, 2));
        Scenes.Obj("CameraTarget", special.gameObject);
        special.LOGOImage = Scenes.Add<Image>(Scenes.UI("Image", logo));
        special.Brilho = Scenes.Add<Image>(Scenes.UI("Brilho", logo));
        special.WhiteMaterial = new Material();
        Game.Keys("wait 1");
        Assert.False(logo.activeSelf);

        // Ten frames in, the buttons are disabled and the life frame and coins are hidden.
        Walk("RightArrow", 10);
        Transform cam = GameObject.Find("Main Camera").transform;
        float y = cam.position.y;
        Assert.False(Canvas.GetComponent<PlayerBtns>().enabled);
        Assert.False(Ui("LifeMoldure").activeSelf);
        Assert.False(Ui("Coins").activeSelf);
        Game.Keys("wait 120");
        // Within 120 frames the camera rises more than 5 units, the hero's Winning is 2 rather
        // than the GoPlate's 1, and the logo is shown.
        Assert.True(cam.position.y > y + 5);
        Assert.Equal(2, Hero.GetComponentInChildren<Animator>().GetInteger("Winning"));
        Assert.True(logo.activeSelf);
        Assert.True(special.Brilho.rectTransform.localPosition.x > 0);
        Assert.Empty(Engine.Errors);
    }
}
