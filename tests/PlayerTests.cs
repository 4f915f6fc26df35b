/*
 * Runs the player of Level_A_001 through key scripts, frame steps and the touch button methods,
 * then checks the player's fields, animator, physics, camera and UI. Every test starts with Level,
 * which points Scenes at a fresh temporary folder, can write save slot 0 and register extra scene
 * parts, loads the level and steps one frame before returning the Player. Game.Keys scripts name a
 * key with an optional frame count or "wait N". Engine.Frame and Engine.Frames advance time. Box,
 * Skull and Land set up colliders, enemies and falls, and Until and Near handle waits and vector
 * tolerance. Many tests end by requiring Engine.Errors to be empty.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The player in Level_A_001, driven by keys (PlayerBtns, Player) and the touch buttons' methods.</summary>
public class PlayerTests
{
    // ---- walk, jump, hold, double jump, land ----

    [Fact]
    public void WalksJumpsHigherWhenHeldDoubleJumpsOnceAndLands()
    {
        // The assertions below imply the player starts at x 0 and covers 0.2 units per frame: 10
        // frames right reach 2, then 5 frames left come back to 1.
        Player p = Level();
        PlayerBtns btns = Btns();
        btns.RightArrowDown();
        Engine.Frames(10);
        Assert.Equal(1, p.Anim.GetInteger("Walk"));
        btns.RightArrowUP();
        Engine.Frame();
        Assert.Equal(2f, p.transform.position.x, 2);
        btns.LeftArrowDown();
        Engine.Frames(5);
        btns.LeftArrowUP();
        Engine.Frames(2);
        Assert.Equal(1f, p.transform.position.x, 2);
        // Facing is held in the sign of the Anim transform's x scale, so -1 means the sprite is
        // turned left after the left walk.
        Assert.Equal(-1f, p.Anim.transform.localScale.x);
        Assert.Equal(0, p.Anim.GetInteger("Walk"));

        // Going by what the test checks, the number after a key is how many frames it is held: 2
        // frames of up give the base jump speed of 33, and 12 frames give 40 to 44.
        Game.Keys("UpArrow 2");
        Assert.Equal(33f, p.Body.velocity.y);
        // Land zeroes the vertical speed at the end, so the next jump starts from rest.
        Land(p);
        Game.Keys("UpArrow 12");
        Assert.InRange(p.Body.velocity.y, 40f, 44f);

        // A small downward speed makes the player fall before the second press, and that press
        // gives a double jump at the same 33.
        p.Body.velocity = new Vector2(0, -1);
        Game.Keys("UpArrow 2");
        Assert.True(p.DoubleJump);
        Assert.Equal(33f, p.Body.velocity.y);
        p.Body.velocity = new Vector2(0, -1);
        // A third press in the same airtime leaves the speed at -1, and animator layer 2 shows
        // Falling, so only one double jump is allowed.
        Game.Keys("UpArrow 2");
        Assert.Equal(-1f, p.Body.velocity.y);
        Assert.Equal("Falling", p.Anim.PlayedState(2));

        Land(p);
        // Landing resets the jump counter, the animator's Jump parameter and the double jump flag
        // together.
        Assert.Equal(new[] { 0, 0 }, new[] { p.JumpNumber, p.Anim.GetInteger("Jump") });
        Assert.False(p.DoubleJump);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnAPlatformInWaterWalksEitherWayAtHalfSpeed()
    {
        Player p = Level();
        // A solid platform 6 wide, tagged Platform, sits just under the player, inside a water
        // trigger 20 by 6, so one frame makes the player both in water and a child of the
        // platform.
        GameObject platform = Box("Platform", 0, -0.6f, 6, 0.4f, "Platform", 0, false);
        Box("Water", 0, 0, 20, 6, "Water");
        Engine.Frame();
        Assert.True(p.InWater);
        Assert.Same(platform.transform, p.transform.parent);
        Btns().LeftArrowDown();
        Engine.Frames(10);
        Btns().LeftArrowUP();
        // Ten frames left reach -1 and five frames right then reach -0.5, which is 0.1 per frame
        // both ways, half the 0.2 seen on dry land.
        Assert.Equal(-1f, p.transform.position.x, 2);
        Btns().RightArrowDown();
        Engine.Frames(5);
        Btns().RightArrowUP();
        Assert.Equal(-0.5f, p.transform.position.x, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void OnAPlatformDownLetsThePlayerThroughTheFalsePlatformOnlyForAMoment()
    {
        Player p = Level();
        Box("Platform", 0, -0.6f, 6, 0.4f, "Platform", 0, false);
        GameObject fp = GameObject.Find("Level/FalsePlatform/Collision");
        // The level's FalsePlatform collision is moved to 0.9 below the player, so pressing down
        // is tested against that platform too.
        fp.transform.position = p.transform.position + new Vector3(0, -0.9f, 0);
        Game.Keys("wait 2", "DownArrow");
        // Two frames after down, the platform the player stands on and the false platform both
        // take layer 14, and after 20 more frames both are back on layer 8.
        Assert.Equal(new[] { 14, 14 }, new[] { p.Platform.layer, fp.layer });
        Game.Keys("wait 20");
        Assert.Equal(new[] { 8, 8 }, new[] { p.Platform.layer, fp.layer });
    }

    // ---- melee attack and weapon switching ----

    [Fact]
    public void SwordThenAxeHitTheEnemyForTheirDamageAndQCyclesTheWeaponsTheSaveHolds()
    {
        // A saved weapon value of 1 makes the axe available next to the sword, so Q has two
        // weapons to cycle.
        Player p = Level(sl => sl.TempWeapon = 1);
        // The attack collider is moved one unit ahead so that it overlaps the skull placed at x
        // 1.6.
        p.transform.Find("Idle/ColliderAttack").localPosition = new Vector3(1, 0, 0);
        GreenSkullBody skull = Skull(1.6f);
        Engine.Frame();
        // Life is set after one frame so the count starts from 5 whatever the skull's own setup
        // did, and each hit's damage shows directly: the sword takes 5 to 4, the axe 4 to 2.
        skull.Life = 5;
        Game.Keys("A");
        Assert.True(p.transform.Find("Idle/ColliderAttack").gameObject.activeSelf);
        Engine.Frames(20);
        Assert.Equal(4, skull.Life);
        Assert.False(p.transform.Find("Idle/ColliderAttack").gameObject.activeSelf);

        ManagerUI ui = Btns().MUI;
        Game.Keys("Q", "wait 10");
        Assert.Equal(1, p.AttackID);
        // The icon in the weapon frame is the WeaponIcon entry indexed by the current AttackID,
        // here 1.
        Assert.Same(ui.WeaponIcon[1], ui.WeaponMoldure.transform.Find("Icon").GetComponent<Image>().sprite);
        Game.Keys("A", "wait 40");
        Assert.Equal(2, p.Damage);
        Assert.Equal(2, skull.Life);
        Assert.Equal("AttackAx", p.Anim.PlayedState(1));
        // ChangeWeapon, the touch button's method, does what Q does and brings the cycle back from
        // axe to sword.
        Btns().ChangeWeapon();
        Game.Keys("wait 10");
        Assert.Equal(0, p.AttackID);
        Assert.Same(ui.WeaponIcon[0], ui.WeaponMoldure.transform.Find("Icon").GetComponent<Image>().sprite);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithOnlyTheSwordSavedQKeepsTheSword()
    {
        Player p = Level();
        // With no weapon written to the save, Q leaves AttackID at 0.
        Game.Keys("Q");
        Assert.Equal(0, p.AttackID);
    }

    [Fact]
    public void InTheAirTheAttackIsTheAirSwing()
    {
        Player p = Level();
        // The jump leaves the player airborne, so the attack plays AttackAir on animator layer 1
        // instead of a ground swing.
        Game.Keys("UpArrow 2");
        Btns().Attack();
        Engine.Frames(2);
        Assert.Equal("AttackAir", p.Anim.PlayedState(1));
        Assert.True(p.transform.Find("Idle/ColliderAttack").gameObject.activeSelf);
        Engine.Frames(30);
        // The collider is active two frames after the attack and off again 30 frames later, with
        // the Attack parameter back to 0.
        Assert.False(p.transform.Find("Idle/ColliderAttack").gameObject.activeSelf);
        Assert.Equal(0, p.Anim.GetInteger("Attack"));
    }

    // ---- bow ----

    [Fact]
    public void BowShootsArrowsTheWayThePlayerFacesCountsThemAndAStuckArrowHoldsThePlayer()
    {
        // A saved weapon value of 2 adds the bow, and two presses of Q reach it.
        Player p = Level(sl => sl.TempWeapon = 2);
        // A solid wall on layer 8 spans x 7.5 to 8.5, so an arrow shot right stops just short of
        // its face, between 6.5 and 7.5.
        Box("Wall", 8, 0, 1, 4, null, 8, false);
        Game.Keys("Q", "Q");
        TextMeshProUGUI count = Btns().MUI.NArrowText;
        Assert.True(count.gameObject.activeSelf);
        Game.Keys("A", "wait 20");
        // One shot takes the count from 10 to 9, and the UI text shows the same number.
        Assert.Equal(9, p.NArrow);
        Assert.Equal("9", count.text);
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        // A stuck arrow is turned into a platform: tag Platform, layer 15 and no horizontal speed.
        Assert.Equal(new object[] { "Platform", 15, 0f }, new object[] { arrow.tag, arrow.layer, arrow.GetComponent<Rigidbody2D>().velocity.x });
        Assert.InRange(arrow.transform.position.x, 6.5f, 7.5f);
        Game.Keys("LeftArrow", "A", "wait 10");
        // After turning left the new arrow, found by its PlayerAttack tag, flies at -50, so arrows
        // follow the way the player faces.
        Assert.Equal(-50f, GameObject.FindGameObjectWithTag("PlayerAttack").GetComponent<Rigidbody2D>().velocity.x);

        // Placing the player 0.3 above the stuck arrow makes it stand on the arrow as on a
        // platform and become its child.
        p.transform.position = arrow.transform.position + new Vector3(0, 0.3f, 0);
        Engine.Frame();
        Assert.Same(arrow.transform, p.transform.parent);
        Assert.True(p.InPlatform);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithNoArrowsLeftTheBowDoesNotShoot()
    {
        Player p = Level(sl => sl.TempWeapon = 2);
        Game.Keys("Q", "Q");
        // Eleven shots with 14 frames between them use up the 10 arrows, and the last shot leaves
        // the count at 0 instead of going below.
        for (int i = 0; i < 11; i++) Game.Keys("A", "wait 14");
        Assert.Equal(0, p.NArrow);
        Assert.Equal("0", Btns().MUI.NArrowText.text);
    }

    [Fact]
    public void PlayerLandsOnAStuckArrowUnderItsRightFootOnly()
    {
        Player p = Level(sl => sl.TempWeapon = 2);
        Box("Wall", 8, 0, 1, 4, null, 8, false);
        Game.Keys("Q", "Q", "A", "wait 20");
        Transform arrow = GameObject.Find("Arrow(Clone)").transform;
        Game.Keys("UpArrow 2");
        Assert.Equal(1, p.JumpNumber);
        // The player is put 0.85 to the left of and 1.4 above the arrow while falling, so only its
        // right foot is over the arrow.
        p.transform.position = arrow.position + new Vector3(-0.85f, 1.4f, 0);
        p.Body.velocity = new Vector2(0, -1);
        Engine.Frames(2);
        Assert.Equal(0, p.JumpNumber);
        Assert.Equal(0, p.Anim.GetInteger("Jump"));
    }

    // ---- spells ----

    [Fact]
    public void FireIceAndShockSpendManaShownOnTheBarAndESwitchesBetweenTheSavedSpells()
    {
        // A saved spell value of 2 gives fire, ice and shock, and with saved mana 0 the bar starts
        // full.
        Player p = Level(sl => { sl.TempSpell = 2; sl.TempMana = 0; });
        Image mana = Btns().MUI.ManaBar;
        GreenSkullBody skull = Skull(3);
        Engine.Frame();
        Assert.Equal(1f, mana.rectTransform.localScale.x, 2);
        Game.Keys("S", "wait 1");
        Assert.Equal(2, p.ManaIndex);
        // Each cast lowers ManaIndex by one, and the bar follows ManaIndex / 3: index 2 gives 0.67
        // here, and index 0 gives 0 after the third cast.
        Assert.Equal(0.67f, mana.rectTransform.localScale.x, 2);
        // The fireball flies right at 20, and within 10 frames it has hit the skull at x 3,
        // leaving it at life 1, and is gone.
        Assert.Equal(20f, GameObject.Find("FireBall(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        Engine.Frames(10);
        Assert.Equal(1, skull.Life);
        Assert.False(GameObject.Find("FireBall(Clone)"));

        // ChangeSpell does what E does and moves SpellID from fire to ice, and ShootFireBall casts
        // whichever spell is selected.
        Btns().ChangeSpell();
        Engine.Frame();
        Btns().ShootFireBall();
        Engine.Frames(4);
        Assert.Equal(1, p.SpellID);
        Assert.True(p.IceBurst.activeSelf);
        // While it plays, the ice burst is detached from the player so it stays in place, then it
        // is hidden and put back under the Anim transform.
        Assert.Null(p.IceBurst.transform.parent);
        Assert.Equal("IceBurst", p.IceBurst.GetComponentInChildren<Animator>().PlayedState(0));
        Assert.True(skull.Green.Frozed);
        Engine.Frames(20);
        Assert.False(p.IceBurst.activeSelf);
        Assert.Same(p.Anim.transform, p.IceBurst.transform.parent);

        Game.Keys("E", "S");
        Assert.Equal(2, p.SpellID);
        Assert.True(p.ShockEffect.activeSelf);
        Assert.Equal("ShockSpell", p.Shocks[0].GetComponent<Animator>().PlayedState(0));
        Game.Keys("RightArrow 20");
        // While the shock spell runs, 20 frames of right arrow do not move the player.
        Assert.Equal(0f, p.transform.position.x, 2);
        Engine.Frames(100);
        Assert.False(p.ShockEffect.activeSelf);
        Assert.Equal(0, p.ManaIndex);
        Assert.Equal(0f, mana.rectTransform.localScale.x);

        // Back on fire with ManaIndex at 0, the cast makes no fireball.
        Game.Keys("E", "S");
        Assert.Equal(0, p.SpellID);
        Assert.False(GameObject.Find("FireBall(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithoutASavedSpellSCastsNothing()
    {
        Player p = Level();
        Game.Keys("S");
        // Without a saved spell, ManaIndex stays at -1 and S casts nothing.
        Assert.Equal(-1, p.ManaIndex);
        Assert.False(GameObject.Find("FireBall(Clone)"));
    }

    // ---- golden form ----

    [Fact]
    public void GoldenFormSpendsAChargeTransformsIsNotHurtAndEndsAfterMaxTimeGolden()
    {
        // With the saved golden value at 0 the first charge icon is shown, and the axe is saved so
        // the test can check that Q does nothing while golden.
        Player p = Level(sl => { sl.TempGolden = 0; sl.TempWeapon = 1; });
        Image[] charges = Btns().MUI.GoldenIcons;
        Assert.True(charges[0].gameObject.activeSelf);
        Game.Keys("D");
        Assert.True(p.TransformingGold);
        Assert.True(p.TransformEffect.activeSelf);
        Engine.Frames(80);
        // The transformation takes under 80 frames, after which the effect is hidden, the charge
        // and its icon are used up, and damage rises to 3.
        Assert.True(p.IsGoldenForm);
        Assert.False(p.TransformEffect.activeSelf);
        Assert.Equal(0, p.Golden);
        Assert.False(charges[0].gameObject.activeSelf);
        Assert.Equal(3, p.Damage);
        Game.Keys("Q");
        Assert.Equal(0, p.AttackID);

        // Spikes tagged EnemyAttack are put on the player: for 300 frames of golden form life
        // stays at 3, and once the form ends 100 frames later they cost one life.
        Box("Spikes", p.transform.position.x, p.transform.position.y, 1, 1, "EnemyAttack");
        Engine.Frames(300);
        Assert.Equal(3f, p.Life);
        Engine.Frames(100);
        Assert.False(p.IsGoldenForm);
        Assert.Equal(1, p.Damage);
        Assert.Equal(2f, p.Life);
        // With no charge left, GoldenActivate starts no new transformation.
        Btns().GoldenActivate();
        Assert.False(p.TransformingGold);
        Assert.Empty(Engine.Errors);
    }

    // ---- damage and death ----

    [Fact]
    public void AnEnemyHitCostsALifeShakesTheCameraAndGivesAShortInvulnerability()
    {
        Player p = Level();
        Transform cam = GameObject.Find("Main Camera").transform;
        // Spikes tagged EnemyAttack over the origin hit the player within two frames.
        Box("Spikes", 0, 0, 1, 1, "EnemyAttack");
        Engine.Frames(2);
        Assert.Equal(2f, p.Life);
        // The life bar scale is life over 3, so 2 lives give 0.67.
        Assert.Equal(0.67f, Btns().MUI.LifeBar.rectTransform.localScale.x, 2);
        Assert.Equal(new Color(1, 0, 0, 1), p.Anim.GetComponent<SpriteRenderer>().color);
        Assert.NotEqual(0f, cam.position.x);
        // Fifty frames later the life is still 2 while the spikes still touch, and the shake has
        // settled back to x 0.
        Engine.Frames(50);
        Assert.Equal(2f, p.Life);
        Assert.Equal(0f, cam.position.x);
        // Sixty frames after that, the next hit lands, so the protection ends between those two
        // checks.
        Engine.Frames(60);
        Assert.Equal(1f, p.Life);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnIceBallFreezesThePlayerBlueAndStillForTwoSeconds()
    {
        Player p = Level();
        // The player reacts to the name IceBall(Clone), so a plain trigger box with that name is
        // enough, and it is destroyed after one frame so that only one hit happens.
        GameObject ball = Box("IceBall(Clone)", 0, 0, 0.5f, 0.5f);
        Engine.Frame();
        UnityEngine.Object.Destroy(ball);
        Game.Keys("RightArrow 20");
        Assert.True(p.Freezed);
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(new Color(0, 0, 1, 1), p.Anim.GetComponent<SpriteRenderer>().material.color);
        Engine.Frames(80);
        // Eighty frames on, 10 frames of right arrow move the player to 2 at the usual 0.2 per
        // frame, and the material is back to white.
        Game.Keys("RightArrow 10");
        Assert.False(p.Freezed);
        Assert.Equal(2f, p.transform.position.x, 2);
        Assert.Equal(new Color(1, 1, 1, 1), p.Anim.GetComponent<SpriteRenderer>().material.color);
    }

    [Fact]
    public void AtNoLifeThePlayerDiesAndTheLevelReloadsThroughTheLoadingScreenAtTheCheckpoint()
    {
        Player p = Level(null, () =>
        {
            // The part built here is a checkpoint marker under Level/Flames at local x 3.51 with a
            // Quad mesh, plus three EvilSymbol objects tagged ESymbol, each with a BaloonDestroy
            // child. Because Level registers it with Engine.SetUp, the same part is rebuilt when
            // the level reloads after death.
            GameObject marker = Scenes.Obj("CheckPoint01", Scenes.Obj("Flames", GameObject.Find("Level")));
            marker.transform.localPosition = new Vector3(3.51f, 0.4f, 0);
            Scenes.Add<MeshRenderer>(Scenes.Obj("Quad", marker));
            for (int i = 0; i < 3; i++) Scenes.Obj("BaloonDestroy", Scenes.Add<EvilSymbol>(Scenes.Obj("EvilSymbol", null, "ESymbol")).gameObject);
        });
        // Twenty-two frames right take the player to about x 4.4, past the marker, and the
        // checkpoint number is written to PlayerPrefs.
        Game.Keys("RightArrow 22");
        Assert.Equal(1, PlayerPrefs.GetInt("CheckPoint"));
        Box("Spikes", p.transform.position.x, 0, 1, 1, "EnemyAttack");
        // The spikes keep hitting after each protection window until life runs out, all within 300
        // frames.
        Until(() => p.IsDead, 300);
        Assert.True(GameObject.Find("AdsObj"));
        Until(() => SceneManager.GetActiveScene().name == "LoadingScene", 200);
        Assert.Equal("Level_A_001", GameObject.Find("Loading").GetComponent<LoadingScene>().NextLevel);
        Until(() => SceneManager.GetActiveScene().name == "Level_A_001", 200);
        Engine.Frame();
        // The interstitial ad is shown once across the death, loading scene and reload.
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        Player again = GameObject.Find("Player").GetComponent<Player>();
        // The reloaded player starts at (5,0,0) with full life, which is the checkpoint's position
        // and not the level's start at the origin.
        Near(new Vector3(5, 0, 0), again.transform.position);
        Assert.Equal(3f, again.Life);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WithAdsRemovedADeathReloadsTheLevelStartWithoutAnAd()
    {
        // With ads removed in the save, the death skips the ad object and the ad, and the reload
        // out of the loading scene is expected within 60 frames.
        Player p = Level(sl => sl.TempReAds = true);
        Game.Keys("RightArrow 10");
        Box("Spikes", 2, 0, 1, 1, "EnemyAttack");
        Until(() => p.IsDead, 300);
        Until(() => SceneManager.GetActiveScene().name == "LoadingScene", 200);
        Until(() => SceneManager.GetActiveScene().name == "Level_A_001", 60);
        Engine.Frame();
        Assert.False(GameObject.Find("AdsObj"));
        Assert.Equal(0, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        // No checkpoint is built in this test, so the player starts again at the origin.
        Near(new Vector3(0, 0, 0), GameObject.Find("Player").transform.position);
    }

    // ---- water ----

    [Fact]
    public void InWaterThePlayerSlowsOxygenDrainsThenCostsLifeBubblesRiseAndLeavingRestoresIt()
    {
        Player p = Level();
        Box("Water", 0, 0, 30, 10, "Water");
        Engine.Frame();
        Assert.True(p.InWater);
        Assert.True(GameObject.Find("Splash(Clone)"));
        Btns().RightArrowDown();
        Engine.Frames(5);
        // In water the horizontal speed is 5, half of the Velocity of 10 checked after leaving the
        // water.
        Assert.Equal(5f, p.Body.velocity.x);
        Btns().RightArrowUP();

        bool rose = false;
        for (int i = 0; i < 600 && !rose; i++)
        {
            // The height of each active bubble is recorded before a frame, and inactive ones get
            // NaN, which no comparison counts as rising. The loop ends once any of the first four
            // active bubbles has moved up, or after 600 frames.
            float[] y = p.BE.Bubbles.Select(b => b.gameObject.activeSelf ? b.position.y : float.NaN).ToArray();
            Engine.Frame();
            for (int b = 0; b < 4; b++) rose |= p.BE.Bubbles[b].gameObject.activeSelf && p.BE.Bubbles[b].position.y > y[b];
        }
        Assert.True(rose);
        Assert.True(p.Oxigen < 1f);
        // The oxygen value is drawn as the x scale of the oxygen bar's parent.
        Assert.Equal(p.Oxigen, p.OxigenBar.transform.parent.localScale.x);
        // Once the oxygen has run out, the water costs life, and the first loss is expected within
        // 800 frames.
        Until(() => p.Life < 3, 800);
        Assert.True(p.Oxigen <= 0);

        p.transform.position = new Vector3(0, 20, 0);
        Engine.Frame();
        Assert.False(p.InWater);
        // Moving 20 units up takes the player out of the water, which refills oxygen to 1,
        // restores Velocity 10 and gives an upward speed of 30.
        Assert.Equal(new[] { 1f, 10f, 30f }, new[] { p.Oxigen, p.Velocity, p.Body.velocity.y });
        Assert.False(p.BE.gameObject.activeSelf);
        Assert.False(p.transform.Find("Oxigen").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // ---- camera ----

    [Fact]
    public void CameraFollowsWithinItsLowerLimitHoldsAFixedPointWhereToldAndTheBackgroundFollows()
    {
        Player p = Level(null, () =>
        {
            // Both backgrounds get the parallax component with offset 0.5. Mountains then moves to
            // 2 when the camera is at 4, while CaveMountains stays at 0.
            Scenes.Add<camarateste>(Scenes.Obj("Mountains")).offset = 0.5f;
            Scenes.Add<camarateste>(Scenes.Obj("CaveMountains")).offset = 0.5f;
        });
        Transform cam = GameObject.Find("Main Camera").transform;
        Game.Keys("RightArrow 20");
        // After 20 frames right the player is at 4, and the camera follows at (4,2), with z at
        // -10.
        Near(new Vector3(4, 2, -10), cam.position);
        Assert.Equal(2f, GameObject.Find("Mountains").transform.position.x, 2);
        Assert.Equal(0f, GameObject.Find("CaveMountains").transform.position.x);

        Box("CameraLimit", -6, 0, 2, 4, "CameraLimit");
        p.transform.position = new Vector3(-6, 0, 0);
        Game.Keys("RightArrow 4");
        // The player starts inside a CameraLimit box centred at -6 and walks 0.8 in 4 frames to
        // -5.2, but the camera stays at x -6.
        Assert.Equal(-5.2f, p.transform.position.x, 2);
        Assert.Equal(-6f, cam.position.x, 2);
        p.transform.position = new Vector3(9, 10, 0);
        Engine.Frame();
        Near(new Vector3(9, 7, -10), cam.position);
        p.transform.position = new Vector3(4, 0, 0);
        // Sixty frames back at x 4 let the camera settle before the next check.
        Engine.Frames(60);

        Box("CameraAjuster", 4, 0, 1, 1).AddComponent<CameraAjuster>().NewInfYLimit = 0;
        Engine.Frame();
        p.transform.position = new Vector3(4, -20, 0);
        Engine.Frames(20);
        // The CameraAjuster sets a new lower limit of 0, so with the player dropped to -20 the
        // camera stays between 0 and 1.5.
        Assert.InRange(cam.position.y, 0f, 1.5f);

        p.transform.position = new Vector3(4, 0, 0);
        ActivatorProximity fix = Box("Activator", 4, 0, 1, 1).AddComponent<ActivatorProximity>();
        // An empty RandomObjects array is set on each activator before use.
        fix.RandomObjects = new GameObject[0];
        fix.PositionSetCamera = Scenes.Obj("CameraPoint").transform;
        fix.PositionSetCamera.position = new Vector3(30, 5, -10);
        Game.Keys("RightArrow 10");
        // Touching an activator with PositionSetCamera moves the camera to that point, (30,5,-10),
        // while the player walks on.
        Near(new Vector3(30, 5, -10), cam.position);
        ActivatorProximity free = Box("Activator", 6, 0, 1, 1).AddComponent<ActivatorProximity>();
        free.RandomObjects = new GameObject[0];
        free.NormalizeCamera = true;
        Engine.Frames(2);
        // The player has walked from 4 to 6 and touched the second activator, whose
        // NormalizeCamera puts the camera back on the player's x.
        Assert.Equal(6f, cam.position.x, 2);
        Assert.Empty(Engine.Errors);
    }

    // ---- the level and the parts a job adds, as the scene and prefabs have them ----

    /// <summary>Level_A_001 as the example sets it up, with a save holding what `save` gives and the parts `parts` adds, on every load.</summary>
    static Player Level(Action<SaveLoad> save = null, Action parts = null)
    {
        // A new random temporary folder for each call keeps saved files and prefs from carrying
        // over between tests.
        Scenes.Install(Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName()));
        Engine.Output = null;
        if (save != null)
        {
            // Slot 0 is loaded, changed and saved before the level loads, so the level reads the
            // changed save.
            SaveLoad sl = new GameObject("Save").AddComponent<SaveLoad>();
            sl.LoadFile(0);
            save(sl);
            sl.SaveFile(0);
        }
        // The extra parts run after the default Scenes.Level setup on every load of Level_A_001,
        // including reloads after death. Without parts, the default setup is used.
        if (parts != null) Engine.SetUp("Level_A_001", () => { Scenes.Level(); parts(); });
        Engine.LoadScene("Level_A_001");
        // One frame is stepped after loading so the level has run once before the Player is looked
        // up.
        Engine.Frame();
        return GameObject.Find("Player").GetComponent<Player>();
    }

    static void Until(Func<bool> done, int frames)
    {
        // Steps up to `frames` frames and stops early once `done` is true. If it is already true,
        // no frame is stepped, and the final assert fails only if the limit ran out.
        for (int i = 0; i < frames && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Uses a distance tolerance of 0.01 because positions come from per-frame movement, and
        // the message shows both vectors.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    static PlayerBtns Btns() { return GameObject.Find("Canvas").GetComponent<PlayerBtns>(); }

    /// <summary>Falls as gravity would until the player's own ground check lands it, then stops as the ground would.</summary>
    static void Land(Player p)
    {
        // The i == 0 check makes at least one frame run before the Jump parameter is read. Each
        // frame sets the fall speed to -10, and the loop gives up after 200 frames without
        // failing, which leaves the caller's assertions to fail.
        for (int i = 0; i < 200 && (i == 0 || p.Anim.GetInteger("Jump") != 0); i++)
        {
            p.Body.velocity = new Vector2(p.Body.velocity.x, -10);
            Engine.Frame();
        }
        // The vertical speed is zeroed once the player has landed.
        p.Body.velocity = new Vector2(p.Body.velocity.x, 0);
    }

    /// <summary>A green skull (GreenSkull prefab: body tagged EnemyAttack under "Sprites") and the enemy life bar of the level.</summary>
    static GreenSkullBody Skull(float x)
    {
        GameObject root = Scenes.Obj("GreenSkull");
        Scenes.Add<Rigidbody2D>(root);
        Scenes.Add<AudioSource>(root);
        GreenSkull skull = Scenes.Add<GreenSkull>(root);
        skull.Burst = Engine.Asset(Scenes.Obj("Burst"));
        skull.SoundHit = Scenes.Clips(6);
        Scenes.Obj("LifePoint", root);
        GameObject sprites = Scenes.Obj("Sprites", root);
        Scenes.Add<Animator>(sprites);
        Scenes.Add<SpriteRenderer>(sprites);
        // The trigger Body tagged EnemyAttack carries GreenSkullBody, which links back to the
        // root's GreenSkull, so the player's attacks and the skull's contact both go through this
        // child.
        GameObject body = Scenes.Obj("Body", sprites, "EnemyAttack");
        Scenes.Add<BoxCollider2D>(body).isTrigger = true;
        GreenSkullBody hit = Scenes.Add<GreenSkullBody>(body);
        hit.Green = skull;
        root.transform.position = new Vector3(x, 0, 0);
        // The enemy life bar is made only once per scene, and later skulls reuse it.
        if (!GameObject.Find("BarEnemy"))
        {
            GameObject bar = Scenes.Obj("BarEnemy");
            Scenes.Add<LifeEnemy>(bar).Bar = Scenes.Obj("Bar", bar);
        }
        return hit;
    }

    /// <summary>
    /// Colliders are triggers unless trigger is false, on layer 0 with no tag by default. The box
    /// is centred on (x, y) with size w by h.
    /// </summary>
    static GameObject Box(string name, float x, float y, float w, float h, string tag = null, int layer = 0, bool trigger = true)
    {
        GameObject go = Scenes.Obj(name, null, tag, layer);
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return go;
    }
}
