/*
 * Drives the shop end to end: the merchant's shop, the ads, the purchases and the special offer.
 * Each test builds either a level with a merchant beside the player or the touch main menu with
 * the merchant panel and a billing object, and may edit save slot A first. It then sends keys,
 * calls shop and billing methods directly, and reads results from the HUD, the player and a fresh
 * read of slot A. Order matters: Install picks a new data folder, Slot writes slot A, and only
 * then does the scene load, so the scene's SaveLoad reads the edited slot.
 */
using System.IO;
using GoogleMobileAds.Api;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The merchant's shop, the ads, the purchases and the special offer.</summary>
public class ShopTests
{
    // ---- the jobs ----

    [Fact]
    public void HittingTheMerchantOpensTheShopAndEscapeClosesIt()
    {
        // The merchant stands at x 0.5 next to the player at the origin, so the attack key A
        // reaches him; 60 frames let the shop open.
        Level();
        GameObject pannel = Hud().PannelMercant;
        Player p = Player();
        Game.Keys("wait 60");
        Assert.False(pannel.activeSelf);

        Game.Keys("A", "wait 60");
        Assert.True(p.InMercant);
        Assert.True(pannel.activeSelf);
        Assert.True(pannel.GetComponent<MercantCanvas>().PannelUpgrades.activeSelf);
        // Opening the shop also has a rewarded video loaded on the ads object.
        Assert.True(GameObject.Find("AdsObj").GetComponent<AdmobScript>().RewardVideo.IsLoaded());

        Game.Keys("Escape");
        Assert.False(pannel.activeSelf);
        Assert.False(p.InMercant);
        // Escape closes the shop without opening the pause panel.
        Assert.False(Hud().PannelPause.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RefillsAreBoughtWithEnterWhileCoinsLastThenRefused()
    {
        // 350 coins and no spell or mana upgrades; life and mana are then lowered so the refills
        // have room to fill.
        Level(s => { s.TempCoin = 350; s.TempSpell = 0; s.TempMana = 0; });
        Player p = Player();
        Game.Keys("A", "wait 60");
        p.Life = 1;
        p.ManaIndex = 1;

        // Enter buys the highlighted refill: 350 - 100 leaves 250 coins, and life goes from 1 to
        // 2.
        Game.Keys("Return");
        Assert.Equal(2, p.Life);
        Assert.Equal(250, Saved().TempCoin);
        Game.Keys("DownArrow", "Return");
        Assert.Equal(3, p.Life);
        Assert.Equal(1f, Hud().LifeBar.rectTransform.localScale.x, 3);
        // With life full, Enter on the life refill changes nothing; over these steps the coins
        // have fallen from 250 to 100.
        Game.Keys("UpArrow", "Return", "DownArrow");
        Assert.Equal(3, p.Life);
        Assert.Equal(100, Saved().TempCoin);
        // The mana refill takes the last 100 coins: ManaIndex goes from 1 to 2, and both the HUD
        // text and the slot show 0.
        Game.Keys("DownArrow", "Return");
        Assert.Equal(2, p.ManaIndex);
        Assert.Equal("0", Hud().CoinsText.text);
        Assert.Equal(0, Saved().TempCoin);

        // With 0 coins, a further Enter changes neither the mana nor the saved coins.
        Game.Keys("Return");
        Assert.Equal(2, p.ManaIndex);
        Assert.Equal(0, Saved().TempCoin);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoldenTimeUpgradeLengthensTheFormByHalfAndKeepsTheGoldenCount()
    {
        // 2500 coins cover the 2000-coin golden time upgrade and leave 500.
        Level(s => { s.TempCoin = 2500; s.TempGolden = 0; });
        Player p = Player();
        Game.Keys("A", "wait 60");
        MercantCanvas shop = Shop();
        Assert.Equal(7.5f, p.MaxTimeGolden);

        // The upgrade multiplies the golden form time by 1.5, so 7.5 becomes 11.25. It is saved at
        // once and its button is disabled.
        shop.UpgradeTimeGolden();
        Assert.Equal(11.25f, p.MaxTimeGolden);
        Assert.Equal(1, ActiveIcons());
        Assert.False(shop.UpgradeBtns[3].interactable);
        Assert.Equal("500", Hud().CoinsText.text);
        SaveLoad saved = Saved();
        Assert.Equal(1, saved.TempGoldenTLimit);
        Assert.Equal(500, saved.TempCoin);

        // With only 500 coins the life upgrade is refused: TempLife stays 0 and its button stays
        // active.
        shop.UpgradeLifeLimit();
        Assert.Equal(0, Saved().TempLife);
        Assert.True(shop.UpgradeBtns[0].interactable);

        // Reloading rebuilds the player from the slot, so the longer form comes from the saved
        // TempGoldenTLimit. 500 frames after D the form is still on, and 200 frames later it has
        // ended.
        Engine.LoadScene("Level_A_001");
        Engine.Frame();
        Game.Keys("D");
        Engine.Frames(500);
        Assert.True(Player().IsGoldenForm);
        Engine.Frames(200);
        Assert.False(Player().IsGoldenForm);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RewardedVideoInTheMenuGivesTwoHundredCoinsThenWaitsFiveMinutes()
    {
        // The menu starts from the default slot A, which holds 400 coins.
        MainMenu menu = TouchMenu();
        MercantCanvas shop = menu.PanelMercant.GetComponent<MercantCanvas>();
        Engine.Click(GameObject.Find("Mercant"));
        Assert.True(menu.PanelMercant.activeSelf);
        // One frame lets the coins panel update its timer text to the free video offer.
        shop.AcessPannelCoins();
        Engine.Frame();
        Assert.True(shop.CoinBtns[0].interactable);
        Assert.Equal("Watch Video    FREE!", shop.TimeWatch.text);

        // The reward is 200 coins (400 + 200 = 600), stored together with the reward time. That
        // starts a five-minute wait, shown as a countdown beginning at 4:5.
        GameObject.Find("InAppsBilling").GetComponent<InAppsBilling>().ShowRewarded();
        Engine.Frame();
        Assert.Equal("600", menu.CoinsText.text);
        SaveLoad saved = Saved();
        Assert.Equal(600, saved.TempCoin);
        Assert.InRange((System.DateTime.Now - saved.TempDateLastReward).TotalSeconds, 0, 5);
        Assert.False(shop.CoinBtns[0].interactable);
        Assert.StartsWith("4:5", shop.TimeWatch.text);

        // Moving the last reward time 5.1 minutes back ends the wait; within two frames the button
        // and its label return to the free offer.
        menu.SL.TempDateLastReward = System.DateTime.Now.AddMinutes(-5.1);
        Engine.Frames(2);
        Assert.True(shop.CoinBtns[0].interactable);
        Assert.Equal("Watch Video    FREE!", shop.TimeWatch.text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DeathRequestsAnInterstitialThatTheLoadingScreenShows()
    {
        Level();
        Player().Life = 0;
        Engine.Frame();
        // Losing all lives makes the ads object request an interstitial on the next frame.
        Assert.True(GameObject.Find("AdsObj").GetComponent<AdmobScript>().IntRequested);
        // 110 frames later the game is on the loading screen. 100 more bring back Level_A_001,
        // with the interstitial shown once and the ads object gone.
        Game.Keys("wait 110");
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Game.Keys("wait 100");
        Assert.Equal(1, InterstitialAd.ShownCount);
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.Find("AdsObj"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CoinPackBoughtInTheMenuIsSavedRemovesAdsAndShowsInTheShop()
    {
        MainMenu menu = TouchMenu();
        MercantCanvas shop = menu.PanelMercant.GetComponent<MercantCanvas>();
        Engine.Click(GameObject.Find("Mercant"));
        shop.AcessPannelCoins();
        Assert.True(shop.CoinBtns[1].interactable);

        // The 2000-coin pack added to the default 400 gives 2400. It also sets TempReAds, and the
        // pack's button is then disabled.
        GameObject.Find("InAppsBilling").GetComponent<InAppsBilling>().BuyTwoThousandCoin();
        Assert.Equal("2400", menu.CoinsText.text);
        SaveLoad saved = Saved();
        Assert.Equal(2400, saved.TempCoin);
        Assert.True(saved.TempReAds);
        Assert.False(shop.CoinBtns[1].interactable);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SpecialOfferShowsTheStarterPackWhenTheSaveHasNoUpgradesAndCloses()
    {
        // Level 3 reached, with mana and golden at 0 rather than the default -1, opens the
        // starter-pack offer as entry 3 of Offers and pauses the game with timeScale 0.
        Level(s => { s.TemporaryLevelReached = 3; s.TempMana = 0; s.TempGolden = 0; });
        GameObject offer = Hud().PanelSpecialOffer;
        SpecialOfferManager manager = offer.GetComponent<SpecialOfferManager>();
        Engine.Frame();
        Assert.True(offer.activeSelf);
        Assert.True(manager.Offers[3].activeSelf);
        Assert.Equal(0f, Time.timeScale);

        // Closing the offer hides it and restores timeScale to 1.
        manager.CloseOffer();
        Engine.Frame();
        Assert.False(offer.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    // ---- rules and branches the jobs rest on ----

    [Fact]
    public void GoldenRefillFillsUpToTheCapTheUpgradeSets()
    {
        // TempGolden 1 gives the player 2 golden charges at the start, and this test shows the
        // refill fills to 3.
        Level(s => { s.TempCoin = 150; s.TempGolden = 1; });
        Player p = Player();
        Assert.Equal(2, p.Golden);
        Game.Keys("A", "wait 60");
        p.Golden = 0;
        // Five DownArrows move the selection to the golden refill. Enter spends all 150 coins and
        // fills the charges from 0 to 3, with three HUD icons lit.
        Game.Keys("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return");
        Assert.Equal(3, p.Golden);
        Assert.Equal(3, ActiveIcons());
        Assert.Equal(0, Saved().TempCoin);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UpgradeBoughtInTheMenuIsSavedAndItsButtonDisabled()
    {
        // 2500 coins are written to slot A before the menu scene loads.
        MainMenu menu = TouchMenu(s => s.TempCoin = 2500);
        MercantCanvas shop = menu.PanelMercant.GetComponent<MercantCanvas>();
        Engine.Click(GameObject.Find("Mercant"));
        Assert.True(shop.PannelUpgrades.activeSelf);
        // The life upgrade's price label reads 2000.
        Assert.Equal("2000", shop.UpgradeBtns[0].transform.Find("Price").GetChild(0).GetComponent<TextMeshProUGUI>().text);

        // 2500 - 2000 leaves 500 coins, and TempLife 1 is saved at once.
        shop.UpgradeLifeLimit();
        Assert.Equal("500", menu.CoinsText.text);
        Assert.Equal(1, Saved().TempLife);
        Assert.Equal(500, Saved().TempCoin);
        Assert.False(shop.UpgradeBtns[0].interactable);
        // ClosePannel hides the merchant panel in the menu as well.
        shop.ClosePannel();
        Assert.False(menu.PanelMercant.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnterInTheMenuShopOnPcSellsNoRefill()
    {
        TouchMenu();
        // With VersionManager switched to PC after the menu loads, Enter in the shop buys nothing,
        // and the default 400 coins stay.
        GameObject.Find("VersionManager").GetComponent<VersionManager>().PC = true;
        Engine.Click(GameObject.Find("Mercant"));
        Game.Keys("Return");
        Assert.Equal(400, Saved().TempCoin);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void RewardedVideoInALevelCreditsTheHudCoins()
    {
        Level();
        Game.Keys("A", "wait 60");
        // The test creates the billing object itself and wires it to the HUD and its SaveLoad. The
        // reward then shows in the HUD coins, and the shop's coin panel opens with its video
        // button disabled.
        InAppsBilling store = new GameObject("InAppsBilling").AddComponent<InAppsBilling>();
        store.MUI = Hud();
        store.SL = Hud().SL;

        store.ShowRewarded();
        Engine.Frame();
        Assert.Equal("600", Hud().CoinsText.text);
        Assert.Equal(600, Saved().TempCoin);
        Assert.False(Shop().CoinBtns[0].interactable);
        Assert.True(Shop().PannelCoins.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelEndRequestsAnInterstitialShownBeforeTheNextLevel()
    {
        Level();
        // Holding RightArrow for 60 frames brings up the victory panel and an interstitial
        // request. Enter then leads to Level_A_002 after the ad is shown once.
        Game.Keys("RightArrow 60", "wait 80");
        Assert.True(GameObject.Find("Canvas/PannelVictory"));
        Assert.True(GameObject.Find("AdsObj").GetComponent<AdmobScript>().IntRequested);
        Game.Keys("Return", "wait 110");
        Assert.Equal(1, InterstitialAd.ShownCount);
        Assert.Equal("Level_A_002", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.Find("AdsObj"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NoInterstitialOnceAdsWereRemoved()
    {
        // With TempReAds set, no ads object exists after death. The level reloads after 55 more
        // frames instead of the 100 the ad path takes, and no interstitial is shown.
        Level(s => s.TempReAds = true);
        Player().Life = 0;
        Game.Keys("wait 110");
        Assert.False(GameObject.Find("AdsObj"));
        Game.Keys("wait 55");
        Assert.Equal("Level_A_001", SceneManager.GetActiveScene().name);
        Assert.Equal(0, InterstitialAd.ShownCount);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StarterPackBoughtFromTheOfferUpgradesThePlayerAndClosesTheOffer()
    {
        Level(s => { s.TemporaryLevelReached = 3; s.TempMana = 0; s.TempGolden = 0; });
        Engine.Frame();
        // Buying the starter pack through a billing object wired to the HUD closes the offer,
        // unpauses the game and grants one level each of life, mana and golden.
        InAppsBilling store = new GameObject("InAppsBilling").AddComponent<InAppsBilling>();
        store.MUI = Hud();
        store.SL = Hud().SL;

        store.BuyPackLifeManaGolden();
        Engine.Frame();
        Assert.False(Hud().PanelSpecialOffer.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Player p = Player();
        // Life is 3 + 1 = 4, the second life frame sprite is used, two golden icons show, and the
        // coins are 400 + 500 = 900.
        Assert.Equal(4, p.Life);
        Assert.Equal(2, ActiveIcons());
        Assert.Same(Hud().LifeMoldures[1], Hud().LifeMoldure.sprite);
        Assert.Equal("900", Hud().CoinsText.text);
        SaveLoad saved = Saved();
        Assert.Equal(new[] { 1, 1, 1 }, new[] { saved.TempLife, saved.TempMana, saved.TempGolden });
        Assert.True(saved.TempReAds);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CoinPanelPacksAddToThePlayerPrefsCoinsShownInTheHud()
    {
        Level();
        // PannelCoins keeps its coins in PlayerPrefs under Coins, not in the slot: 1000 + 5000
        // gives 6000, and the HUD text follows that value.
        PannelCoins pannel = Scenes.Add<PannelCoins>(Scenes.UI("PannelCoins", GameObject.Find("Canvas")));
        pannel.BuyThousandCoins();
        pannel.BuyFiveThousandCoins();
        Assert.Equal(6000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("6000", Hud().CoinsText.text);
    }

    [Fact]
    public void OfferTheSaveDoesNotAllowClosesAtOnce()
    {
        // Level 3 alone, with mana and golden left at the default -1, does not qualify: two frames
        // in, the offer is inactive, no entry is on and time runs at 1.
        Level(s => s.TemporaryLevelReached = 3);
        Engine.Frames(2);
        SpecialOfferManager manager = Hud().PanelSpecialOffer.GetComponent<SpecialOfferManager>();
        Assert.False(manager.gameObject.activeSelf);
        Assert.DoesNotContain(manager.Offers, o => o.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    // ---- set-ups: slot A before the scene loads, the level with a merchant, the touch menu ----

    static void Install()
    {
        // Each set-up points the engine at a new temporary data folder, so no slot file from
        // another test is read.
        Scenes.Install(Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName()));
        Engine.Output = null;
    }

    /// <summary>
    /// Reads slot A into a throwaway SaveLoad, applies the edit and saves it back; fields the edit
    /// leaves alone keep their stored or default values.
    /// </summary>
    static void Slot(System.Action<SaveLoad> edit)
    {
        SaveLoad slot = new GameObject("Slot").AddComponent<SaveLoad>();
        slot.LoadFile(0);
        edit(slot);
        slot.SaveFile(0);
    }

    /// <summary>What slot A holds now, read through a fresh SaveLoad.</summary>
    static SaveLoad Saved()
    {
        // Reading through a new component, not the scene's SaveLoad, shows only what has actually
        // been written to disk.
        SaveLoad slot = new GameObject("Check").AddComponent<SaveLoad>();
        slot.LoadFile(0);
        // Its object is destroyed at once so these check objects don't pile up in the scene;
        // callers only read fields already loaded into the returned component.
        Object.Destroy(slot.gameObject);
        return slot;
    }

    static void Level(System.Action<SaveLoad> slot = null)
    {
        Install();
        if (slot != null) Slot(slot);
        // The handler runs whenever Level_A_001 loads, including the reload in the golden test,
        // and places a merchant at x 0.5 beside the player.
        Engine.SceneLoaded += name => { if (name == "Level_A_001") Merchant(new Vector3(0.5f, 0, 0)); };
        Engine.LoadScene("Level_A_001");
        Engine.Frame();
    }

    /// <summary>The merchant as his prefab has him: Animator with "Animation", the shop balloon as child 0, a trigger.</summary>
    internal static Mercant Merchant(Vector3 at)
    {
        GameObject go = Scenes.Obj("Mercant");
        go.transform.position = at;
        Scenes.Add<Animator>(go);
        Scenes.Obj("BallonShop", go);
        Scenes.Add<BoxCollider2D>(go).isTrigger = true;
        return Scenes.Add<Mercant>(go);
    }

    /// <summary>The touch menu (MainMenu) with the merchant, his shop and the store's callbacks object.</summary>
    static MainMenu TouchMenu(System.Action<SaveLoad> slot = null)
    {
        Install();
        if (slot != null) Slot(slot);
        PlayerPrefs.SetInt("FirstPlay", 1);
        // The menu is built by this callback when Menu loads. The MenuCanvas carries the one
        // SaveLoad that MainMenu and the billing object share, and PC false gives the touch menu.
        Engine.SetUp("Menu", () =>
        {
            Scenes.Add<VersionManager>(Scenes.Obj("VersionManager")).PC = false;
            GameObject canvas = Scenes.Obj("MenuCanvas");
            Scenes.Add<AudioSource>(canvas);
            SaveLoad slot = Scenes.Add<SaveLoad>(canvas);
            MainMenu menu = Scenes.Add<MainMenu>(canvas);
            menu.UISounds = Scenes.Clips(3);
            menu.DeleteAllBtn = Scenes.UI("DeleteAllBtn", canvas);
            menu.BlackScreen = Scenes.UI("BlackScreen", canvas);
            menu.MainMenuGroup = Scenes.UI("MainMenuGroup", canvas);
            menu.CardsGroup = Scenes.UI("CardsGroup", canvas);
            menu.WorldsGroup = Scenes.UI("WorldsGroup", canvas);
            menu.ChooseLevelsGroup = Scenes.UI("ChooseLevelsGroup", canvas);
            menu.LevelsGroup = new[] { Scenes.UI("LevelsA", canvas), Scenes.UI("LevelsB", canvas), Scenes.UI("LevelsC", canvas) };
            Scenes.Text("Coins", canvas);
            menu.PanelMercant = Scenes.MercantPannel(canvas);
            InAppsBilling billing = Scenes.Add<InAppsBilling>(Scenes.Obj("InAppsBilling"));
            billing.MM = menu;
            billing.SL = slot;
            Merchant(new Vector3(0, 0, 0));
        });
        Engine.LoadScene("Menu");
        Engine.Frame();
        return GameObject.Find("MenuCanvas").GetComponent<MainMenu>();
    }

    /// <summary>
    /// These look objects up by name on every call, so they stay valid after a scene reload; Canvas
    /// holds the HUD, its SaveLoad and the merchant panel.
    /// </summary>
    static ManagerUI Hud() { return GameObject.Find("Canvas").GetComponent<ManagerUI>(); }
    static Player Player() { return GameObject.Find("Player").GetComponent<Player>(); }
    internal static MercantCanvas Shop() { return Hud().PannelMercant.GetComponent<MercantCanvas>(); }

    static int ActiveIcons()
    {
        // Counts the golden icons whose objects are active, which matches the golden charges the
        // HUD shows.
        int n = 0;
        foreach (Image icon in Hud().GoldenIcons) if (icon.gameObject.activeSelf) n++;
        return n;
    }
}
