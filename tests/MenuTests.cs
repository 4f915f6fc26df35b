/*
 * Tests the menus and save slots: slot files, the key-driven PC menu started by Game.Start, the
 * touch-build Menu built by TouchMenuScene, the loading screen, cinematics, the cards shop and
 * swipe detection. Slot seeds and inspects save files directly on a throwaway SaveLoad, outside
 * any menu. Text, Big, Unlocked and Marks read menu state through fixed scene paths or child
 * order. TouchMenu installs a fresh data folder, sets FirstPlay unless a first launch is wanted,
 * runs the before hook, and then loads Menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Save slots, PC and touch menus, loading screen, first launch and cinematics, cards shop, swipe down.</summary>
public class MenuTests
{
    // ---- save slots ----

    [Fact]
    public void DeletedSlotComesBackAsDefaultWhileTheOthersKeepTheirSave()
    {
        Game.Start();
        // All three slots are seeded at level 5, named Slot0 to Slot2, with 100 to 102 coins.
        // Deleting slot 1 removes SaveB.dat, and reading slot 1 back gives the defaults ".... ",
        // level 1 and 400 coins.
        for (int s = 0; s < 3; s++) Slot(s, 5, "Slot" + s, 100 + s);
        Slot(0).DeleteSpecificSlot(1);
        Assert.False(File.Exists(Application.persistentDataPath + "/SaveB.dat"));

        SaveLoad b = Slot(1);
        Assert.Equal(new object[] { ".... ", 1, 400 }, new object[] { b.TemporaryName, b.TemporaryLevelReached, b.TempCoin });
        Assert.Equal(new[] { "Slot0", "Slot2" }, new[] { Slot(0).TemporaryName, Slot(2).TemporaryName });
    }

    // ---- PC menu ----

    [Fact]
    public void NewGameOverwritesTheChosenSlotWithTheTypedName()
    {
        Game.Start();
        // Slot 2 holds level 7 and a TempSigA entry of 3, and the new game panel is expected to
        // show its old name and level.
        SaveLoad old = Slot(2, 7, "Old", 999);
        old.TempSigA[0] = 3;
        old.SaveFile(2);
        Game.Keys("Return");
        Assert.Equal("Old", Text("MenuCanvas/NewGamePannel/SlotNG2/NameSlot"));
        Assert.Equal("7", Text("MenuCanvas/NewGamePannel/SlotNG2/Level"));

        // Two downs select slot 2, and the new game writes the typed name with level 1 and clears
        // TempSigA, while slot 0 keeps its default name.
        Game.Keys("DownArrow", "DownArrow", "Return", "Bran", "Return");
        Assert.True(Big("MapForest", 1));
        SaveLoad c = Slot(2);
        Assert.Equal(new object[] { "Bran", 1, 0 }, new object[] { c.TemporaryName, c.TemporaryLevelReached, c.TempSigA[0] });
        Assert.Equal(".... ", Slot(0).TemporaryName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewGameAfterContinuingAWorldCSlotShowsLevelOneOnTheForestMap()
    {
        Game.Start();
        // A slot at level 23 continues on the fortress map, and Escape followed by a new game
        // shows the forest map at level 1.
        Slot(0, 23, "Bran", 0);
        Game.Keys("DownArrow", "Return", "Return");
        Assert.True(Big("MapFortress", 1));

        Game.Keys("Escape", "Return", "Return", "Cid", "Return");
        Assert.True(Big("MapForest", 1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ContinuedSlotShowsItsMapUpToTheLevelReachedAndStartsTheChosenLevel()
    {
        Game.Start();
        // Slot 1 at level 2 shows its name on the continue panel. Its forest map has big icons up
        // to level 2 but not 3, and confirming starts Level_A_002.
        Slot(1, 2, "Bran", 777);
        Game.Keys("DownArrow", "Return");
        Assert.Equal("Bran", Text("MenuCanvas/ContinueGamePannel/Slot1/NameSlotB"));

        Game.Keys("DownArrow", "Return", "RightArrow", "RightArrow");
        Assert.True(Big("MapForest", 2));
        Assert.False(Big("MapForest", 3));

        Game.Keys("Return", "wait 60");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelPlaysAndSavesTheSlotChosenInTheMenuAndANewGameStartsFromTheDefaultSave()
    {
        Game.Start();
        Slot(0, 5, "Ana", 999);
        // Slot 2 is seeded with a weapon, spell, mana and 2500 coins, and the new game in slot 1
        // must start from defaults (0, -1, -1) rather than from those values.
        SaveLoad c = Slot(2, 1, "Rowan", 2500);
        c.TempWeapon = 2; c.TempSpell = 1; c.TempMana = 1;
        c.SaveFile(2);
        Game.Keys("Return", "DownArrow", "Return", "Kenji", "Return");
        SaveLoad b = Slot(1);
        Assert.Equal(new object[] { "Kenji", 0, -1, -1 }, new object[] { b.TemporaryName, b.TempWeapon, b.TempSpell, b.TempMana });

        Game.Keys("Return", "wait 60", "RightArrow 60", "wait 80");
        Assert.True(GameObject.Find("Canvas/PannelVictory").activeSelf);
        string coins = Text("Canvas/PannelVictory/Background/Coins/CoinsFinal");
        b = Slot(1);
        SaveLoad a = Slot(0);
        // Winning raises slot 1's level reached to 2 and saves the coins the victory panel shows,
        // while slot 0 is untouched.
        Assert.Equal(new object[] { 2, coins }, new object[] { b.TemporaryLevelReached, b.TempCoin.ToString() });
        Assert.Equal(new object[] { "Ana", 5, 999 }, new object[] { a.TemporaryName, a.TemporaryLevelReached, a.TempCoin });

        // Level_A_002 gets the same scene setup, so continuing into it builds a playable level.
        Engine.SetUp("Level_A_002", Scenes.Level);
        Game.Keys("Escape", "wait 110", "DownArrow", "Return");
        Assert.Equal(new[] { "Kenji", "2" }, new[] { Text("MenuCanvas/ContinueGamePannel/Slot1/NameSlotB"), Text("MenuCanvas/ContinueGamePannel/Slot1/Level") });
        Game.Keys("DownArrow", "Return", "Return", "wait 60");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        // The level's SaveLoad is expected to carry the name of the slot chosen in the menu.
        Assert.Equal("Kenji", GameObject.Find("Canvas").GetComponent<SaveLoad>().TemporaryName);

        // slot C: an upgrade bought from the merchant is kept when the level loads again
        Engine.SceneLoaded += name => { if (name == "Level_A_001") ShopTests.Merchant(new Vector3(0.5f, 0, 0)); };
        // The SceneLoaded hook adds a merchant on every load of Level_A_001, so each visit below
        // has a shop.
        Game.Keys("Escape", "DownArrow", "DownArrow", "DownArrow", "Return", "wait 60");
        Game.Keys("DownArrow", "Return", "DownArrow", "DownArrow", "Return", "Return", "wait 60", "A", "wait 60");
        ShopTests.Shop().UpgradeCoinDrop();
        c = Slot(2);
        // Buying the coin-drop upgrade takes 2500 down to 500, sets TempCoinDrop to 1 and keeps
        // the weapon at 2.
        Assert.Equal(new[] { 500, 1, 2 }, new[] { c.TempCoin, c.TempCoinDrop, c.TempWeapon });
        Game.Keys("Escape", "Return", "DownArrow", "DownArrow", "Return", "wait 60", "A", "wait 60");
        Assert.Equal("500", Text("Canvas/Coins"));
        ShopTests.Shop().AcessPannelUpgrades();
        // After the reload the coins stay at 500, upgrade button 4 is no longer interactable and
        // slot 0 never gets the upgrade.
        Assert.False(ShopTests.Shop().UpgradeBtns[4].interactable);
        Assert.Equal(0, Slot(0).TempCoinDrop);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MapCrossesWorldsAtTheirEdgesAndStartsTheBossByItsSceneName()
    {
        Game.Start();
        // A slot at level 12 continues on the mountain map, and one left step crosses to forest
        // level 11, removes the mountain map and starts BossA.
        Slot(0, 12, "Bran", 0);
        Game.Keys("DownArrow", "Return", "Return");
        Assert.True(Big("MapMountain", 1));

        Game.Keys("LeftArrow");
        Assert.True(Big("MapForest", 11));
        Assert.Null(GameObject.Find("MenuCanvas/MapPannel/MapMountain"));

        Game.Keys("Return", "wait 60");
        Assert.Equal("BossA", SceneManager.GetActiveScene().name);
    }

    // ---- touch menu ----

    [Fact]
    public void TouchMenuUnlocksWorldsAndLevelsByLevelReachedShowsMarksAndGoesToTheChosenLevel()
    {
        TouchMenu(() =>
        {
            // Slot 0 at level 13 has world A's first 11 levels open and world B's first two. A1
            // has three stars and a person, A2 has one star and B1 has two stars.
            SaveLoad sl = Slot(0, 13, "Bran", 900);
            sl.TempSigA[0] = 3; sl.TempPerA[0] = 1; sl.TempSigA[1] = 1; sl.TempSigB[0] = 2;
            sl.SaveFile(0);
        });
        MainMenu menu = GameObject.Find("MenuCanvas").GetComponent<MainMenu>();
        Assert.Equal("900", Text("MenuCanvas/Coins"));
        Assert.False(menu.BlackScreen.activeSelf);

        menu.StartGame();
        Assert.Equal(new[] { true, true, false }, menu.WorldsBtns.Select(Unlocked));
        menu.ChooseWorldA();
        Assert.Equal(new[] { true, true, true, true }, Marks(menu.LevelBtnsA[0]));
        // A1, with all marks set, is expected to use the gold button sprite, unlike A2.
        Assert.Same(menu.GoldLevelBtn, menu.LevelBtnsA[0].GetComponent<Image>().sprite);
        Assert.Equal(new[] { true, false, false, false }, Marks(menu.LevelBtnsA[1]));
        Assert.NotSame(menu.GoldLevelBtn, menu.LevelBtnsA[1].GetComponent<Image>().sprite);
        Assert.True(Unlocked(menu.LevelBtnsA[10]));

        menu.BackToChooseWorld();
        menu.ChooseWorldB();
        Assert.Equal(new[] { true, true, false }, menu.LevelBtnsB.Take(3).Select(Unlocked));
        Assert.Equal(new[] { true, true, false, false }, Marks(menu.LevelBtnsB[0]));

        Assert.Empty(Engine.Errors);
        menu.GoToLevel("Level_A_001");
        Game.Keys("wait 60");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResetAllForgetsThePrefsAndTheMenuComesBackAsAFirstLaunch()
    {
        // ResetAll is expected to go through LoadingScene and Menu to CinematicScene, the
        // first-launch path, and to clear HeartIncrease.
        TouchMenu(() => PlayerPrefs.SetInt("HeartIncrease", 1));
        List<string> loaded = new List<string>();
        Engine.SceneLoaded += loaded.Add;
        GameObject.Find("MenuCanvas").GetComponent<MainMenu>().ResetAll();
        Game.Keys("wait 60");
        Assert.Equal(new[] { "LoadingScene", "Menu", "CinematicScene" }, loaded);
        Assert.Equal(0, PlayerPrefs.GetInt("HeartIncrease"));
    }

    // ---- loading screen ----

    [Fact]
    public void NextButtonGoesThroughTheLoadingScreenToTheLevelTheLoadingObjectNames()
    {
        Game.Start("Level_A_001");
        // BtnGoNext is expected to pass through LoadingScene, where no LoadingObject is found, and
        // then load Level_A_002.
        Scenes.Add<BtnGoNext>(Scenes.UI("BtnNext", GameObject.Find("Canvas"))).GoNext();
        Game.Keys("wait 1");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("LoadingObject"));
        Game.Keys("wait 55");
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
    }

    // ---- first launch and cinematics ----

    [Fact]
    public void FirstLaunchSetsVolumesAndPlaysTheIntroSlidesIntoTheFirstLevel()
    {
        // No FirstPlay pref is set, so the menu writes the default volumes of 0.6 and 0.5, marks
        // FirstPlay, and moves on to the intro slides.
        TouchMenu(null, true);
        Assert.Equal(new[] { 0.6f, 0.5f }, new[] { PlayerPrefs.GetFloat("SFXVolume"), PlayerPrefs.GetFloat("MusicVolume") });
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Game.Keys("wait 1");
        Assert.Equal("CinematicScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Canvas/Slide0/Text"));

        Game.Keys("wait 110");
        Assert.Null(GameObject.Find("Canvas/Slide0"));
        Assert.NotNull(GameObject.Find("Canvas/Slide1/Text"));
        Game.Keys("wait 900");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SecondSkipTapLeavesTheIntroForTheFirstLevel()
    {
        Game.Start("CinematicScene");
        Cinematic intro = GameObject.Find("Cinematic").GetComponent<Cinematic>();
        // The first Skip only shows the skip message, and the second Skip leaves for Level_A_001.
        intro.Skip();
        Game.Keys("wait 1");
        Assert.True(intro.SkipMessage.activeSelf);
        Assert.Equal("CinematicScene", SceneManager.GetActiveScene().name);
        intro.Skip();
        Game.Keys("wait 1");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FinalCinematicFadesFromWhiteThenGoesBackToTheMenu()
    {
        Game.Start("FinalCinematic");
        // The white fade is expected to be gone within 30 frames, and the menu to load within 500
        // more.
        Game.Keys("wait 30");
        Assert.Null(GameObject.Find("Canvas/WhiteFade"));
        Game.Keys("wait 500");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    // ---- cards shop ----

    [Fact]
    public void CardIsBoughtWithEnoughCoinsStaysBoughtAndIsRefusedWithout()
    {
        TouchMenu(() => PlayerPrefs.SetInt("Coins", 2000));
        GameObject.Find("MenuCanvas").GetComponent<MainMenu>().Cards();
        Game.Keys("wait 1");
        CardsMenu shop = GameObject.Find("MenuCanvas/CardsGroup").GetComponent<CardsMenu>();
        Assert.Equal("2000", shop.CoinsText.text);

        shop.ArrayCards[0].GetComponent<Card>().ChooseIt();
        Assert.True(shop.ConfirmPannel.activeSelf);
        // The heart card takes 2000 down to 500, so it costs 1500, and afterwards its button is
        // disabled and its symbol shown.
        shop.BuyCard();
        Game.Keys("wait 10");
        Assert.Equal(new[] { 1, 500 }, new[] { PlayerPrefs.GetInt("HeartIncrease"), PlayerPrefs.GetInt("Coins") });
        Assert.Equal("500", shop.CoinsText.text);
        Assert.True(shop.Items[0].activeSelf);
        Assert.Same(shop.FrontCard, shop.PrincipalCard.GetComponent<Image>().sprite);

        shop.BackToCardsMenu();
        Card heart = shop.ArrayCards[0].GetComponent<Card>();
        Assert.False(heart.GetComponent<Button>().enabled);
        Assert.True(heart.Symbol.activeSelf);

        shop.ArrayCards[1].GetComponent<Card>().ChooseIt();
        // With 500 coins left, the second card is refused, so ManaIncrease stays 0 and the coins
        // are unchanged.
        shop.BuyCard();
        Assert.Equal(new[] { 0, 500 }, new[] { PlayerPrefs.GetInt("ManaIncrease"), PlayerPrefs.GetInt("Coins") });
    }

    // ---- swipe down ----

    [Fact]
    public void SwipeDownOf100PixelsLetsThePlayerThroughTheFalsePlatformOncePerDrag()
    {
        Game.Start("Level_A_001");
        GameObject player = GameObject.Find("Player");
        GameObject platform = GameObject.Find("Level/FalsePlatform/Collision");
        // The false platform is moved 0.8 below the player so the swipe has something to drop
        // through.
        platform.transform.position = player.transform.position + new Vector3(0, -0.8f, 0);
        DragDetect swipe = Scenes.Add<DragDetect>(Scenes.UI("SwipeArea", GameObject.Find("Canvas")));
        Game.Keys("wait 2");

        Player p = player.GetComponent<Player>();
        swipe.OnBeginDrag(new PointerEventData { position = new Vector2(400, 600) });
        // A 50-pixel downward drag is below the 100-pixel threshold, and the later drag to a total
        // of 150 pixels sets SwipeDown.
        swipe.OnDrag(new PointerEventData { position = new Vector2(400, 550) });
        Assert.False(p.SwipeDown);
        swipe.OnDrag(new PointerEventData { position = new Vector2(400, 450) });
        Assert.True(p.SwipeDown);
        Game.Keys("wait 1");
        // The platform is expected to move to layer 14 for a short time and return to 8 within 20
        // frames.
        Assert.Equal(14, platform.layer);
        Game.Keys("wait 20");
        Assert.Equal(8, platform.layer);

        swipe.OnDrag(new PointerEventData { position = new Vector2(400, 300) });
        // Dragging further in the same gesture clears SwipeDown without setting it again, and only
        // a new drag sets it again.
        Assert.False(p.SwipeDown);
        swipe.OnEndDrag(new PointerEventData { position = new Vector2(400, 300) });
        swipe.OnBeginDrag(new PointerEventData { position = new Vector2(400, 600) });
        swipe.OnDrag(new PointerEventData { position = new Vector2(400, 450) });
        Assert.True(p.SwipeDown);
        Assert.Empty(Engine.Errors);
    }

    // ---- helpers and the touch build's Menu ----

    /// <summary>Reads a slot from its file; with a name, first writes that name, level and coins into it.</summary>
    static SaveLoad Slot(int slot, int level = 0, string name = null, int coins = 0)
    {
        // Each call uses a new SaveLoad object, and level and coins are written only when a name
        // is given.
        SaveLoad sl = new GameObject("SaveWriter").AddComponent<SaveLoad>();
        sl.LoadFile(slot);
        if (name == null) return sl;
        sl.TemporaryName = name; sl.TemporaryLevelReached = level; sl.TempCoin = coins;
        sl.SaveFile(slot);
        return sl;
    }

    static string Text(string path) { return GameObject.Find(path).GetComponent<TextMeshProUGUI>().text; }
    /// <summary>
    /// The level number is padded to two digits, so level 1 looks up "LevelIcon01/Big".
    /// </summary>
    static bool Big(string map, int level) { return GameObject.Find("MenuCanvas/MapPannel/" + map + "/LevelIcon" + level.ToString("00") + "/Big") != null; }
    static bool Unlocked(GameObject button) { return button.GetComponent<Button>().interactable; }
    /// <summary>
    /// The first four children are read in creation order, which TouchMenuScene makes Star1, Star2,
    /// Star3, Person.
    /// </summary>
    static bool[] Marks(GameObject button) { return Enumerable.Range(0, 4).Select(i => button.transform.GetChild(i).gameObject.activeSelf).ToArray(); }

    /// <summary>Loads the touch build's Menu in a fresh data folder; before runs first (saves, prefs).</summary>
    static void TouchMenu(Action before, bool firstPlay = false)
    {
        Scenes.Install(Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName()));
        Engine.Output = null;
        Engine.SetUp("Menu", TouchMenuScene);
        // FirstPlay is set before the hook runs, so a hook can still change it before Menu loads.
        if (!firstPlay) PlayerPrefs.SetInt("FirstPlay", 1);
        if (before != null) before();
        Engine.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>
    /// Builds MenuCanvas with three world buttons, eleven level buttons per world (each with four
    /// mark children), a cards shop with five cards valued 1 to 5 and five hidden items, and a
    /// LoadingObject.
    /// </summary>
    static void TouchMenuScene()
    {
        GameObject canvas = Scenes.Obj("MenuCanvas");
        Scenes.Add<AudioSource>(canvas);
        Scenes.Add<SaveLoad>(canvas);
        MainMenu menu = Scenes.Add<MainMenu>(canvas);
        menu.UISounds = Scenes.Clips(3);
        menu.GoldLevelBtn = new Sprite();
        Scenes.Text("Coins", canvas);
        menu.DeleteAllBtn = Scenes.UI("DeleteAllBtn", canvas);
        menu.BlackScreen = Scenes.UI("BlackScreen", canvas);
        menu.MainMenuGroup = Scenes.UI("MainMenuGroup", canvas);
        menu.WorldsGroup = Scenes.UI("WorldsGroup", canvas);
        menu.WorldsBtns = new GameObject[3];
        menu.LevelsGroup = new GameObject[3];
        GameObject[][] levels = new GameObject[3][];
        for (int w = 0; w < 3; w++)
        {
            // The indexed character names the worlds WorldA, WorldB and WorldC, with matching
            // level groups.
            menu.WorldsBtns[w] = Button("World" + "ABC"[w], menu.WorldsGroup);
            menu.LevelsGroup[w] = Scenes.UI("Levels" + "ABC"[w], canvas);
            levels[w] = new GameObject[11];
            for (int i = 0; i < 11; i++)
            {
                levels[w][i] = Button("Level" + (i + 1).ToString("00"), menu.LevelsGroup[w]);
                foreach (string mark in new[] { "Star1", "Star2", "Star3", "Person" }) Scenes.UI(mark, levels[w][i]);
            }
        }
        menu.LevelBtnsA = levels[0]; menu.LevelBtnsB = levels[1]; menu.LevelBtnsC = levels[2];
        menu.ChooseLevelsGroup = Scenes.UI("ChooseLevelsGroup", canvas);

        menu.CardsGroup = Scenes.UI("CardsGroup", canvas);
        CardsMenu shop = Scenes.Add<CardsMenu>(menu.CardsGroup);
        shop.FrontCard = new Sprite(); shop.BackCard = new Sprite();
        shop.CoinsText = Scenes.Text("Coins", menu.CardsGroup);
        shop.ArrayCards = new GameObject[5];
        shop.Items = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            shop.ArrayCards[i] = Button("Card" + (i + 1), menu.CardsGroup);
            Card card = Scenes.Add<Card>(shop.ArrayCards[i]);
            card.CardValue = i + 1;
            // Each card's Symbol starts hidden, and the shop test expects it to be shown once the
            // card is bought.
            card.Symbol = Scenes.UI("Symbol", shop.ArrayCards[i], 0, 0, false);
        }
        shop.ConfirmPannel = Scenes.UI("ConfirmPannel", menu.CardsGroup);
        shop.PrincipalCard = Scenes.Add<Image>(Scenes.UI("PrincipalCard", shop.ConfirmPannel)).gameObject;
        shop.PrincipalCard.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        for (int i = 0; i < 5; i++) shop.Items[i] = Scenes.UI("Item" + (i + 1), shop.ConfirmPannel, 0, 0, false);
        shop.Cost = Scenes.UI("Cost", shop.ConfirmPannel);
        shop.BuyBtn = Button("BuyBtn", shop.ConfirmPannel);

        Scenes.Add<LoadingObject>(Scenes.Obj("LoadingObject"));
    }

    static GameObject Button(string name, GameObject parent)
    {
        // Every button gets both a Button, whose interactable flag Unlocked reads, and an Image,
        // whose sprite the gold-button asserts check.
        GameObject go = Scenes.UI(name, parent);
        Scenes.Add<Button>(go);
        Scenes.Add<Image>(go);
        return go;
    }
}
