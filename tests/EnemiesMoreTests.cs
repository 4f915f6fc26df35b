/*
 * Exercises several enemies, their shots and effects, a monster spawner and a boss by building
 * each as its prefab would be, then stepping frames and asserting on velocities, positions, lives
 * and cleanup. Every test calls Level first, because it registers the acid burst prefab that shots
 * and the PersecutorBall spawn. Objects are assembled inside Engine.Build blocks and made prefabs
 * with Engine.Asset before enemies instantiate them. Time passes through Game.Keys waits or Until,
 * whose per-frame callback can pin the player in place. The shared checks Hit, Freeze, Dies and
 * AcidHit assume a fresh level with one player at three lives and no kills yet.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Bat, Spitter, StatueH, GreenSkull, Crow, Hedgehog and EvilMage with their shots, the MonsterSpawner and
/// the HugeArmor boss, in Level_A_001 as the example sets it up plus each enemy as its prefab would be.</summary>
public class EnemiesMoreTests
{
    // ---- building blocks ----

    /// <summary>Level_A_001 with the enemies' bar and loot (Enemies.Level), the acid burst as its prefab is, and the
    /// player armed with the fireball. Returns the player.</summary>
    static Player Level()
    {
        // The burst prefab is registered after Enemies.Level, so shots that land can spawn
        // "BurstAcidBall(Clone)", which AcidHit and the statue test look up by name.
        Player p = Enemies.Level();
        Engine.Build(() =>
        {
            GameObject burst = Scenes.Obj("BurstAcidBall");
            Scenes.Add<SpriteRenderer>(burst);
            BurstAcidBall acid = Scenes.Add<BurstAcidBall>(burst);
            acid.ASource = Scenes.Add<AudioSource>(burst);
            // The chained assignment makes one clip both the source's clip and SoundExplosion, so
            // AcidHit can count exactly one OneShot on that source.
            acid.ASource.clip = acid.SoundExplosion = new AudioClip();
            Engine.Register("BurstAcidBall", Engine.Asset(burst));
        });
        // Set after Enemies.Level builds the player, so these values are the ones in force when
        // "S" is pressed.
        p.MUI.SL.TempSpell = 1;
        p.ManaIndex = 3;
        return p;
    }

    /// <summary>An acid shot prefab (AcidBall, tag EnemyAttack, a trigger box).</summary>
    static GameObject Shot(string name)
    {
        // go is only assigned inside the Build lambda, so it is null until Build returns.
        GameObject go = null;
        Engine.Build(() =>
        {
            go = Scenes.Obj(name, null, "EnemyAttack");
            // Zero gravity keeps the shot on the straight line the tests assert, such as (-10, 0)
            // for the bat's ball.
            Scenes.Add<Rigidbody2D>(go).gravityScale = 0;
            BoxCollider2D box = Scenes.Add<BoxCollider2D>(go);
            box.isTrigger = true;
            box.size = new Vector2(0.5f, 0.5f);
            Scenes.Add<AcidBall>(go);
        });
        // The prefab is returned rather than the built object; enemies instantiate it, and the
        // clones are found by "name(Clone)".
        return Engine.Asset(go);
    }

    /// <summary>
    /// Creates a named child under parent at a local offset. Every caller runs it inside an
    /// Engine.Build block.
    /// </summary>
    static GameObject Child(string name, Transform parent, float x, float y)
    {
        GameObject go = Scenes.Obj(name, parent.gameObject);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>An enemy built by Enemies.Enemy whose prefab has no melee collider (it spits, casts or touches).</summary>
    static T Clawless<T, B>(float x, float range = 0) where T : MonoBehaviour where B : MonoBehaviour
    {
        T enemy = Enemies.Enemy<T, B>(x, range);
        // Turning off the melee collider means only shots or body contact can hurt, so the tests'
        // life counts stay exact.
        enemy.transform.Find("Sprites/ColliderAttack").gameObject.SetActive(false);
        return enemy;
    }

    /// <summary>
    /// Takes the first Animator in the children, then its "Body" child. Freeze reads body.parent's
    /// Animator, which is this same Animator.
    /// </summary>
    static Transform Body(Component enemy) { return enemy.GetComponentInChildren<Animator>().transform.Find("Body"); }

    /// <summary>The player steps up to the body (his sword reaches it, his own body does not) and swings ("A") or
    /// casts ("S").</summary>
    static void Hit(Player p, Transform body, string key = "A")
    {
        // The position is recomputed from body.position on every call, so it follows an enemy that
        // has moved.
        p.transform.position = body.position - new Vector3(0.95f, 0, 0);
        Game.Keys(key, "wait 3");
    }

    /// <summary>Runs frames until the condition holds (at most max frames); false if it never did.</summary>
    static bool Until(Func<bool> done, int max = 500, Action each = null)
    {
        // done is checked before each frame and each runs before it. A callback such as Ledge
        // therefore repositions the player ahead of every frame.
        for (int i = 0; i < max && !done(); i++)
        {
            if (each != null) each();
            Engine.Frame();
        }
        // done is checked once more, so a condition that turns true on the last allowed frame
        // still counts; with max 0 it just reports done() as it stands.
        return done();
    }

    /// <summary>The player casts the ice spell on the enemy: it stands frozen.</summary>
    static void Freeze(Player p, Transform body)
    {
        // SpellID is 1 only for this cast and goes back to 0, so later "S" presses cast spell 0
        // again.
        p.SpellID = 1;
        Hit(p, body, "S");
        p.SpellID = 0;
        // An Animator speed of 0 is how a frozen enemy shows here; the stationary mage test sees
        // it return to 1 after the thaw.
        Assert.Equal(0, body.parent.GetComponent<Animator>().speed);
    }

    /// <summary>The last hit landed (on a frozen enemy too): the enemy bursts, drops its coin and is gone a moment later.</summary>
    static void Dies(Player p, Component enemy)
    {
        // One frame after the killing hit, the burst, the single coin and the kill count of 1 must
        // all be present, so Dies only fits the first kill of a test.
        Game.Keys("wait 1");
        Assert.True(GameObject.Find("Burst(Clone)"));
        Assert.Equal(1, Enemies.Count("GoldCoin(Clone)"));
        Assert.Equal(1, p.MUI.NKilledMonster);
        // Fifteen more frames later the enemy's object must be destroyed; a destroyed Unity object
        // tests as false.
        Game.Keys("wait 15");
        Assert.False(enemy);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>An acid shot hit the player: one life less, the shot gone in an acid burst that sounds once.</summary>
    static void AcidHit(Player p, string shot)
    {
        // The player starts with 3 lives, so this waits up to 100 frames for the first damage,
        // then demands exactly one life lost.
        Assert.True(Until(() => p.Life < 3, 100));
        Assert.Equal(2, p.Life);
        Game.Keys("wait 1");
        Assert.False(GameObject.Find(shot + "(Clone)"));
        GameObject burst = GameObject.Find("BurstAcidBall(Clone)");
        // A OneShots count of 1 proves the explosion sounded once, not once per frame of contact.
        Assert.Equal(1, burst.GetComponent<AudioSource>().OneShots);
        Game.Keys("wait 14");
        Assert.False(burst);
    }

    // ---- the enemies ----

    [Fact]
    public void BatHoversAboveThePlayerSpitsAcidThatCostsALifeFliesOffAndDiesToTwoHitsEvenFrozen()
    {
        Player p = Level();
        Bat bat = Clawless<Bat, BatBody>(10);
        // The shooter sits under Sprites at local x -1, so it flips with the sprite; the spawned
        // ball must appear exactly at its world position.
        Engine.Build(() => Child("Shooter", bat.transform.Find("Sprites"), -1, 0));
        bat.MagicBall = Shot("BatAcidBall");
        Rigidbody2D body = bat.GetComponent<Rigidbody2D>();
        Game.Keys("wait 5");
        // Five frames in, the bat heads left and up at (-2, 2) towards its hover spot.
        Assert.Equal(new Vector2(-2, 2), body.velocity);
        Assert.Equal(1, bat.transform.Find("Sprites").localScale.x);
        Assert.True(Until(() => GameObject.Find("BatAcidBall(Clone)"), 250));
        // When it shoots, the bat must have settled in the box x 5..7, y 3.5..4.5.
        Assert.InRange(bat.transform.position.x, 5, 7);
        Assert.InRange(bat.transform.position.y, 3.5f, 4.5f);
        Transform ball = GameObject.Find("BatAcidBall(Clone)").transform;
        Assert.Equal(bat.transform.Find("Sprites/Shooter").position, ball.position);
        Game.Keys("wait 1");
        Assert.Equal(new Vector2(-10, 0), ball.GetComponent<Rigidbody2D>().velocity);
        // The player is put 3 units left of the ball, in the path of its -10 x velocity.
        p.transform.position = ball.position - new Vector3(3, 0, 0);
        AcidHit(p, "BatAcidBall");
        // After the hit the bat flies off to the right at x velocity 2.
        Assert.Equal(2, body.velocity.x);

        // The first hit, a cast, must leave Life at 1; the second hit, a sword swing on the frozen
        // bat, kills it.
        Hit(p, Body(bat), "S");
        Assert.Equal(1, Body(bat).GetComponent<BatBody>().Life);
        Game.Keys("wait 15");
        Freeze(p, Body(bat));
        Hit(p, Body(bat));
        Dies(p, bat);
    }

    [Fact]
    public void SpitterWalksTurnsAtAWallThenStopsFacesThePlayerAndSpitsAcidAndDiesToTwoHits()
    {
        Player p = Level();
        // The player starts far left at -30, out of the spitter's notice, so only walking and
        // turning are seen first.
        p.transform.position = new Vector3(-30, 0, 0);
        Spitter sp = Clawless<Spitter, SpitterBody>(0, 5);
        Transform sprites = sp.transform.Find("Sprites");
        Engine.Build(() =>
        {
            Child("Shooter", sprites, -1, 0);
            // FloorCheck moves under Sprites at local x -1.2. With the sprites flipped to scale -1
            // while walking right, it sits at world +1.2, ahead of the walk.
            sp.FloorCheck.parent = sprites;
            sp.FloorCheck.localPosition = new Vector3(-1.2f, 0, 0);
            Enemies.Wall(3);
        });
        sp.Bullet = Shot("AcidBall");
        Game.Keys("wait 2");
        // Walking right at 3 with the sprites at scale -1; 25 frames later the wall has turned it
        // to -3 with scale 1.
        Assert.Equal(3, sp.Body.velocity.x);
        Assert.Equal(-1, sprites.localScale.x);
        Game.Keys("wait 25");
        Assert.Equal(-3, sp.Body.velocity.x);
        Assert.Equal(1, sprites.localScale.x);

        // Putting the player 4 units to the left makes the spitter stop within 3 frames, spit
        // within 60 frames, and send the ball left at 10.
        p.transform.position = sp.transform.position - new Vector3(4, 0, 0);
        Game.Keys("wait 3");
        Assert.Equal(0, sp.Body.velocity.x);
        Assert.True(Until(() => GameObject.Find("AcidBall(Clone)"), 60));
        Game.Keys("wait 1");
        Assert.Equal(-10, GameObject.Find("AcidBall(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        AcidHit(p, "AcidBall");

        Hit(p, Body(sp), "S");
        Assert.Equal(1, Body(sp).GetComponent<SpitterBody>().Life);
        // Twenty-five frames pass between the first and second hit.
        Game.Keys("wait 25");
        Hit(p, Body(sp));
        Dies(p, sp);
    }

    [Fact]
    public void StatueBlinksItsEyesThenDropsAnAcidShotEachPeriodThatHurtsThePlayerOrBurstsOnTheGround()
    {
        Player p = Level();
        StatueH statue = null;
        Engine.Build(() =>
        {
            GameObject go = Scenes.Obj("StatueH");
            // The statue stands at y 4. ShootPoint is 1 below it and turned 270 degrees about z,
            // which sends the shot straight down at (0, -10).
            go.transform.position = new Vector3(0, 4, 0);
            Scenes.Add<SpriteRenderer>(go);
            GameObject shoot = Child("ShootPoint", go.transform, 0, -1);
            shoot.transform.localEulerAngles = new Vector3(0, 0, 270);
            Scenes.Add<Animator>(shoot);
            statue = Scenes.Add<StatueH>(go);
            statue.Asource = Scenes.Add<AudioSource>(go);
            // FrequenceAttack is the period the test waits through between shots.
            statue.FrequenceAttack = 2;
        });
        statue.Bullet = Shot("AcidBall");
        SpriteRenderer eyes = statue.GetComponent<SpriteRenderer>();
        // ShootPoint is the statue's only child, so GetChild(0) is the muzzle.
        GameObject muzzle = statue.transform.GetChild(0).gameObject;
        // Timeline checked: eyes off and muzzle hidden at 10 frames, eyes lit by frame 60, muzzle
        // shown by frame 95 playing SpawnNormalFlame on layer 1, and the shot within 10 more
        // frames.
        Game.Keys("wait 10");
        Assert.False(eyes.enabled);
        Assert.False(muzzle.activeSelf);
        Game.Keys("wait 50");
        Assert.True(eyes.enabled);
        Game.Keys("wait 35");
        Assert.True(muzzle.activeSelf);
        Assert.Equal("SpawnNormalFlame", muzzle.GetComponent<Animator>().PlayedState(1));
        Assert.True(Until(() => GameObject.Find("AcidBall(Clone)"), 10));
        Game.Keys("wait 1");
        Assert.Equal(1, Enemies.Count("AcidBall(Clone)"));
        Assert.Equal(new Vector2(0, -10), GameObject.Find("AcidBall(Clone)").GetComponent<Rigidbody2D>().velocity);
        // Once the shot is out the eyes go dark again, and after the hit the muzzle is hidden.
        Assert.False(eyes.enabled);
        AcidHit(p, "AcidBall");
        Assert.False(muzzle.activeSelf);

        // With the player moved away, the next shot misses and bursts on the ground, between y
        // -1.5 and -1, and Life stays at 2.
        p.transform.position = new Vector3(-10, 0, 0);
        Assert.True(Until(() => GameObject.Find("AcidBall(Clone)"), 120));
        Transform ball = GameObject.Find("AcidBall(Clone)").transform;
        Assert.True(Until(() => !ball, 60));
        Assert.InRange(GameObject.Find("BurstAcidBall(Clone)").transform.position.y, -1.5f, -1);
        Assert.Equal(2, p.Life);

        statue.HideEyes = true;
        // After HideEyes is set, the each callback asserts on every frame that the eyes stay dark
        // until the next shot appears.
        Assert.True(Until(() => GameObject.Find("AcidBall(Clone)"), 120, () => Assert.False(eyes.enabled)));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GreenSkullDriftsToThePlayerHurtsOnContactGoesHomeWhenHeIsFarAndDiesToTwoHits()
    {
        Player p = Level();
        GreenSkull skull = Clawless<GreenSkull, GreenSkullBody>(6);
        // (6, 2) is its start and the home the test later waits for it to return to, within 0.2.
        skull.transform.position = new Vector3(6, 2, 0);
        Rigidbody2D body = skull.GetComponent<Rigidbody2D>();
        Game.Keys("wait 2");
        // The skull drifts diagonally at (-1.5, -1.5) towards the player, and it hurts him when it
        // is at about x 0.8 to 1.5.
        Assert.Equal(new Vector2(-1.5f, -1.5f), body.velocity);
        Assert.Equal(1, skull.transform.Find("Sprites").localScale.x);
        Assert.True(Until(() => p.Life < 3, 300));
        Assert.InRange(skull.transform.position.x, 0.8f, 1.5f);

        Vector3 home = new Vector3(6, 2, 0);
        // Moving the player far away reverses the drift to (1.5, 1.5) until the skull is back
        // home.
        p.transform.position = new Vector3(-30, 0, 0);
        Game.Keys("wait 2");
        Assert.Equal(new Vector2(1.5f, 1.5f), body.velocity);
        Assert.True(Until(() => Vector3.Distance(skull.transform.position, home) < 0.2f, 300));

        // A sword hit leaves Life at 1, and a cast 12 frames later kills it.
        Hit(p, Body(skull));
        Assert.Equal(1, Body(skull).GetComponent<GreenSkullBody>().Life);
        Game.Keys("wait 12");
        Hit(p, Body(skull), "S");
        Dies(p, skull);
    }

    /// <summary>A crow as its prefab is: the root flies (Rigidbody2D, Animator, SpriteRenderer, the detection
    /// trigger, LootSpawn) and its "Body" child (tag EnemyAttack) takes the hits.</summary>
    static Crow NewCrow(float x, float y)
    {
        Crow crow = null;
        Engine.Build(() =>
        {
            GameObject go = Scenes.Obj("Crow");
            // The root flies with zero gravity; its 6 by 4 trigger is the sight box checked in the
            // crow test.
            Scenes.Add<Rigidbody2D>(go).gravityScale = 0;
            Scenes.Add<Animator>(go);
            Scenes.Add<SpriteRenderer>(go);
            BoxCollider2D sight = Scenes.Add<BoxCollider2D>(go);
            sight.isTrigger = true;
            sight.size = new Vector2(6, 4);
            Scenes.Add<LootSpawn>(go);
            crow = Scenes.Add<Crow>(go);
            crow.VeloX = crow.VeloY = 100;
            crow.Burst = Enemies.Asset("Burst", typeof(Burst));
            crow.SoundDeath = new AudioClip();
            GameObject body = Scenes.Obj("Body", go, "EnemyAttack");
            Scenes.Add<BoxCollider2D>(body).isTrigger = true;
            // CrowBody gets C pointing back at the root Crow, which the hits on this child are
            // tied to.
            Scenes.Add<CrowBody>(body).C = crow;
            // The position is set last, after the children exist, so they move with the root.
            go.transform.position = new Vector3(x, y, 0);
        });
        return crow;
    }

    [Fact]
    public void CrowSwoopsOnceItSeesThePlayerHurtsOnContactDiesToOneHitOrLeavesAfterTenSeconds()
    {
        Player p = Level();
        // The second crow, high at y 30, stays out of sight until the player is moved up to it.
        Crow crow = NewCrow(5, 0.5f), other = NewCrow(5, 30);
        Rigidbody2D body = crow.GetComponent<Rigidbody2D>();
        Game.Keys("wait 5");
        // With the player out of sight the crow stays put at zero velocity.
        Assert.Equal(new Vector2(0, 0), body.velocity);
        // x 2.6 is inside the sight box, which around (5, 0.5) spans x 2 to 8 and y -1.5 to 2.5.
        p.transform.position = new Vector3(2.6f, 0, 0);
        Game.Keys("wait 2");
        // It swoops down-left at (-2, -2); 25 frames after hurting the player it climbs away at
        // (-2, 2).
        Assert.Equal(new Vector2(-2, -2), body.velocity);
        Assert.True(Until(() => p.Life < 3, 60));
        Game.Keys("wait 25");
        Assert.Equal(new Vector2(-2, 2), body.velocity);

        Hit(p, crow.transform.Find("Body"));
        // One hit kills the crow and turns off its sight trigger.
        Assert.False(crow.GetComponent<BoxCollider2D>().enabled);
        Dies(p, crow);

        p.transform.position = new Vector3(5, 30, 0);
        Game.Keys("wait 2");
        Assert.Equal(-2, other.GetComponent<Rigidbody2D>().velocity.x);
        // The unharmed crow is still alive at 490 frames and gone by 500.
        Game.Keys("wait 490");
        Assert.True(other);
        Game.Keys("wait 10");
        Assert.False(other);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HedgehogWalksTurnsAtAWallCurlsAndShootsItsSpikesAtThePlayerAndDiesToTwoHitsEvenFrozen()
    {
        Player p = Level();
        p.transform.position = new Vector3(-30, 0, 0);
        Enemies.Wall(3);
        // Built without Clawless, so Sprites/ColliderAttack stays as the spikes.
        Hedgehog he = Enemies.Enemy<Hedgehog, HedgehogBody>(0);
        he.Velocity = 2;
        Animator anim = he.Anim;
        GameObject spikes = he.transform.Find("Sprites/ColliderAttack").gameObject;
        Game.Keys("wait 2");
        // It walks right at the set Velocity 2 with spikes hidden, and by frame 42 the wall has
        // turned it to -2.
        Assert.Equal(2, he.Body.velocity.x);
        Assert.False(spikes.activeSelf);
        Game.Keys("wait 40");
        Assert.Equal(-2, he.Body.velocity.x);

        // With the player 1.5 units away it stops and sets Animation 2, then 3 after 23 frames; 6
        // frames later the spikes are out and cost a life, and 30 frames after that they are
        // retracted.
        p.transform.position = he.transform.position - new Vector3(1.5f, 0, 0);
        Game.Keys("wait 5");
        Assert.Equal(new Vector2(0, 0), he.Body.velocity);
        Assert.Equal(2, anim.GetInteger("Animation"));
        Assert.Equal(3, p.Life);
        Game.Keys("wait 23");
        Assert.Equal(3, anim.GetInteger("Animation"));
        Assert.False(spikes.activeSelf);
        Game.Keys("wait 6");
        Assert.True(spikes.activeSelf);
        Assert.Equal(2, p.Life);
        Game.Keys("wait 30");
        Assert.False(spikes.activeSelf);

        Hit(p, Body(he));
        Assert.Equal(1, Body(he).GetComponent<HedgehogBody>().Life);
        Game.Keys("wait 25");
        Freeze(p, Body(he));
        Hit(p, Body(he));
        Dies(p, he);
    }

    [Fact]
    public void HedgehogFrozenWithItsSpikesOutHurtsNoMore()
    {
        Player p = Level();
        Hedgehog he = Enemies.Enemy<Hedgehog, HedgehogBody>(0);
        GameObject spikes = he.transform.Find("Sprites/ColliderAttack").gameObject;
        // Putting the player 1.5 units left makes the hedgehog extend its spikes within 60 frames;
        // the freeze must then hide them.
        p.transform.position = new Vector3(-1.5f, 0, 0);
        Game.Keys("wait 1");
        Assert.True(Until(() => spikes.activeSelf, 60));
        Freeze(p, Body(he));
        Assert.False(spikes.activeSelf);
    }

    [Fact]
    public void EvilMageWalksSlowlyStopsFacesThePlayerCastsAMagicBallThatHurtsAndDiesToTwoHitsEvenFrozen()
    {
        Player p = Level();
        p.transform.position = new Vector3(-30, 0, 0);
        EvilMage mage = Clawless<EvilMage, EvilMageBody>(0, 5);
        Transform sprites = mage.transform.GetChild(0);
        // The sprite child takes this name before ShooterPoint is created under it.
        sprites.name = "EvilMageSprite";
        // ShooterPoint sits at local x -1 under the sprite, so it flips with the sprite's scale.
        Engine.Build(() => mage.ShooterPoint = Child("ShooterPoint", sprites, -1, 0).transform);
        mage.MagicBall = Shot("MagicBall");
        mage.CastSpell = new AudioClip();
        Game.Keys("wait 2");
        // With the player far left the mage walks right at 1.
        Assert.Equal(1, mage.Body.velocity.x);

        // With the player 4 units to the right it stops, turns to scale -1, gives layer 1 full
        // weight, casts with one sound and sends the ball right at 10.
        p.transform.position = mage.transform.position + new Vector3(4, 0, 0);
        Game.Keys("wait 3");
        Assert.Equal(0, mage.Body.velocity.x);
        Assert.Equal(-1, sprites.localScale.x);
        Assert.Equal(1, mage.Anim.GetLayerWeight(1));
        Assert.True(Until(() => GameObject.Find("MagicBall(Clone)"), 60));
        Assert.Equal(1, mage.GetComponent<AudioSource>().OneShots);
        Game.Keys("wait 1");
        Assert.Equal(10, GameObject.Find("MagicBall(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(Until(() => p.Life < 3, 40));

        Hit(p, Body(mage));
        Assert.Equal(1, Body(mage).GetComponent<EvilMageBody>().Life);
        Game.Keys("wait 25");
        Freeze(p, Body(mage));
        Hit(p, Body(mage));
        Dies(p, mage);
    }

    [Fact]
    public void StationaryEvilMageFrozenFromAfarStaysPutAfterItThaws()
    {
        Player p = Level();
        EvilMage mage = Clawless<EvilMage, EvilMageBody>(0);
        // Stoped marks the mage as not walking, so after the freeze wears off at 160 frames its
        // velocity must still be 0.
        mage.Stoped = true;
        p.transform.position = new Vector3(-3, 0, 0);
        p.SpellID = 1;
        Game.Keys("S", "wait 3");
        Assert.Equal(0, mage.Anim.speed);
        Game.Keys("wait 160");
        Assert.Equal(1, mage.Anim.speed);
        Assert.Equal(0, mage.Body.velocity.x);
    }

    // ---- effects: EnemyLightning then EvilBoom, and the PersecutorBall ----

    [Fact]
    public void LightningWarningBlinksThenExplodesAndTheBlastHurtsThePlayerThenFades()
    {
        Player p = Level();
        GameObject lightning = null, sprites = null;
        Engine.Build(() =>
        {
            GameObject boom = Scenes.Obj("EvilBoom");
            Scenes.Add<EvilBoom>(boom);
            // The Blast child carries the EnemyAttack tag, trigger and Animator; the test checks
            // them on GetChild(0) of the clone.
            GameObject blast = Scenes.Obj("Blast", boom, "EnemyAttack");
            Scenes.Add<Animator>(blast);
            Scenes.Add<BoxCollider2D>(blast).isTrigger = true;
            lightning = Scenes.Obj("EnemyLightning");
            // The EvilBoom clone must appear exactly at the lightning's position (0.5, 0).
            lightning.transform.position = new Vector3(0.5f, 0, 0);
            sprites = Scenes.Obj("Sprites", lightning);
            EnemyLightning el = Scenes.Add<EnemyLightning>(lightning);
            el.Sprites = sprites;
            el.Boom = Engine.Asset(boom);
        });
        // The warning blinks: sprites hidden at frame 6 and shown at 12, with no damage yet.
        Game.Keys("wait 6");
        Assert.False(sprites.activeSelf);
        Game.Keys("wait 6");
        Assert.True(sprites.activeSelf);
        Assert.Equal(3, p.Life);
        Assert.True(Until(() => !lightning, 60));
        GameObject b = GameObject.Find("EvilBoom(Clone)");
        Assert.Equal(new Vector3(0.5f, 0, 0), b.transform.position);
        // Two frames after the boom appears the blast has cost a life; 25 frames later its
        // collider is off and Animation is 1, and 9 frames after that the boom is gone.
        Game.Keys("wait 2");
        Assert.Equal(2, p.Life);
        Game.Keys("wait 25");
        Assert.False(b.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, b.transform.GetChild(0).GetComponent<Animator>().GetInteger("Animation"));
        Game.Keys("wait 9");
        Assert.False(b);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The PersecutorBall prefab: a trigger tagged "EnemyAttack" with its "Ball" sprite and nine trail tails.</summary>
    public static PersecutorBall PersecutorBallPrefab(float velo)
    {
        // This builds scene objects without its own Build block, so callers wrap it in
        // Engine.Build.
        GameObject go = Scenes.Obj("PersecutorBall", null, "EnemyAttack");
        Scenes.Add<Rigidbody2D>(go).gravityScale = 0;
        Scenes.Add<BoxCollider2D>(go).isTrigger = true;
        Scenes.Obj("Ball", go);
        PersecutorBall ball = Scenes.Add<PersecutorBall>(go);
        ball.Velo = velo;
        ball.Tails = new GameObject[9];
        // Each of the nine Tail children gets an Animator and a place in Tails, which the clone
        // keeps for the test to read.
        for (int i = 0; i < 9; i++) { ball.Tails[i] = Scenes.Obj("Tail", go, null, 0, false); Scenes.Add<Animator>(ball.Tails[i]); }
        return Engine.Asset(go).GetComponent<PersecutorBall>();
    }

    [Fact]
    public void PersecutorBallHomesOnThePlayerLeavingATrailAndBurstsOnHim()
    {
        Player p = Level();
        PersecutorBall ball = null;
        Engine.Build(() =>
        {
            ball = PersecutorBallPrefab(5);
            ball.transform.position = new Vector3(6, 6, 0);
        });
        // The test drives a clone, not the prefab, and reads its Tails array.
        ball = UnityEngine.Object.Instantiate(ball.gameObject).GetComponent<PersecutorBall>();
        GameObject[] tails = ball.Tails;
        Game.Keys("wait 15");
        // After 15 frames the first tail is detached from the ball and plays PersecutorBallTail,
        // so the trail stays behind as the ball moves.
        Assert.Null(tails[0].transform.parent);
        Assert.Equal("PersecutorBallTail", tails[0].GetComponent<Animator>().PlayedState(0));
        Assert.True(Until(() => p.Life < 3, 200));
        Game.Keys("wait 1");
        // One frame after the hit, the ball is gone, an acid burst is spawned, and the detached
        // tail is destroyed too.
        Assert.False(ball);
        Assert.True(GameObject.Find("BurstAcidBall(Clone)"));
        Assert.False(tails[0]);
        Assert.Empty(Engine.Errors);
    }

    // ---- the monster spawner ----

    [Fact]
    public void MonsterSpawnerRisesOutOfTheGroundSpawnsItsMonsterHalfwayAndGoes()
    {
        Level();
        // A hedgehog built in the level becomes the spawner's monster prefab, so its clones are
        // named "Hedgehog(Clone)".
        GameObject monster = Engine.Asset(Enemies.Enemy<Hedgehog, HedgehogBody>(0).gameObject);
        GameObject spawner = null;
        Engine.Build(() =>
        {
            spawner = Scenes.Obj("MonsterSpawner");
            Scenes.Add<Rigidbody2D>(spawner).gravityScale = 0;
            Scenes.Add<BoxCollider2D>(spawner).isTrigger = true;
            Scenes.Add<AudioSource>(spawner);
            MonsterSpawner ms = Scenes.Add<MonsterSpawner>(spawner);
            ms.Monster = new[] { monster };
            ms.TeleportSound = new AudioClip();
            Engine.Asset(spawner);
        });
        // Spawned at (5, -2); within 3 frames it plays its sound once and has risen to y -0.9.
        spawner = UnityEngine.Object.Instantiate(spawner, new Vector3(5, -2, 0), Quaternion.Euler(0, 0, 0));
        Game.Keys("wait 3");
        Assert.Equal(1, spawner.GetComponent<AudioSource>().OneShots);
        Assert.Equal(new Vector3(5, -0.9f, 0), spawner.transform.position);
        // No monster by frame 48; it appears within 5 more frames at the spawner's position with a
        // MonsterKillCounter added.
        Game.Keys("wait 45");
        Assert.False(GameObject.Find("Hedgehog(Clone)"));
        Assert.True(Until(() => GameObject.Find("Hedgehog(Clone)"), 5));
        GameObject spawned = GameObject.Find("Hedgehog(Clone)");
        Assert.Equal(spawner.transform.position, spawned.transform.position);
        Assert.NotNull(spawned.GetComponent<MonsterKillCounter>());
        // The spawner survives 49 more frames, is gone after 2 more, and leaves exactly one
        // hedgehog.
        Game.Keys("wait 49");
        Assert.True(spawner);
        Game.Keys("wait 2");
        Assert.False(spawner);
        Assert.Equal(1, Enemies.Count("Hedgehog(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    // ---- the HugeArmor boss ----

    /// <summary>The boss as its prefab is, at (x, 0) on the level's ground, with its door, lever and n saws.</summary>
    static HugeArmor Boss(float x, int n = 2)
    {
        HugeArmor ha = null;
        // The clip is registered only when not already loadable, because one test builds the boss
        // several times.
        if (!Resources.Load("SpinBlade")) Engine.Register("SpinBlade", new AudioClip(1f));
        Engine.Build(() =>
        {
            GameObject go = Scenes.Obj("HugeArmor");
            Rigidbody2D rb = Scenes.Add<Rigidbody2D>(go);
            // Gravity scale 10 is restored after the lever hang, where it drops to 0.
            rb.gravityScale = 10;
            BoxCollider2D near = Scenes.Add<BoxCollider2D>(go);
            near.isTrigger = true;
            near.size = new Vector2(5, 3);
            Scenes.Add<AudioSource>(go);
            Scenes.Add<LootSpawn>(go);
            Scenes.Add<ArenaGravity>(go);
            HASawManager saws = Scenes.Add<HASawManager>(go);
            saws.MaxTimeDelay = 0.1f;
            saws.S = new Saw[n];
            for (int i = 0; i < n; i++)
            {
                GameObject saw = Scenes.Obj("Saw");
                // Saws are spread 16 apart from x - 8; for x 10 and n 3 they sit at x 2, 18 and
                // 34, all at y 2.
                saw.transform.position = new Vector3(x - 8 + 16 * i, 2, 0);
                Scenes.Add<SpriteRenderer>(saw);
                Scenes.Add<CircleCollider2D>(saw).isTrigger = true;
                saws.S[i] = Scenes.Add<Saw>(saw);
                saws.S[i].WayPoints = new[] { Child("From", saw.transform, 0, 0).transform, Child("To", saw.transform, 0, 6).transform };
                // Unparenting keeps each waypoint's world position, so From stays at (sawX, 2) and
                // To at (sawX, 8) while the saw moves between them.
                saws.S[i].WayPoints[0].parent = saws.S[i].WayPoints[1].parent = null;
            }
            ha = Scenes.Add<HugeArmor>(go);
            GameObject sprite = Scenes.Obj("Sprite", go);
            Scenes.Add<Animator>(sprite);
            Scenes.Add<SpriteRenderer>(sprite);
            ha.Hand = Child("Hand", sprite.transform, -1.5f, 1).transform;
            GameObject attack = Child("ColliderAttack", sprite.transform, -1.5f, 0);
            attack.tag = "EnemyAttack";
            ha.ColliderAttack = Scenes.Add<BoxCollider2D>(attack);
            ha.ColliderAttack.isTrigger = true;
            ha.ColliderAttack.size = new Vector2(3, 2);
            GameObject eyes = Child("Eyes", sprite.transform, -0.3f, 0);
            Scenes.Add<BoxCollider2D>(eyes).isTrigger = true;
            EyesHugeArmor e = Scenes.Add<EyesHugeArmor>(eyes);
            e.HA = ha;
            // The life bar is taken from the Canvas's ManagerUI, so Level must have built the
            // Canvas before Boss runs.
            e.LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
            Child("RotationCenter", go.transform, 0, 0);
            ha.FloorCheck = Child("FloorCheck", go.transform, 0, -1.6f).transform;
            ha.HitSounds = Scenes.Clips(4);
            ha.Lever = Scenes.Obj("Lever");
            // The lever hangs at (x + 6, 9); the lever test checks that Hand ends up within 1 of
            // it.
            ha.Lever.transform.position = new Vector3(x + 6, 9, 0);
            GameObject door = Scenes.Obj("MetalDoor");
            Scenes.Obj("Collider", door);
            Scenes.Add<SpriteRenderer>(Scenes.Obj("LeverDoor", door));
            ha.DoorToOpen = Scenes.Add<MetalDoor>(door);
            ha.DoorToOpen.Door = Scenes.Obj("Door", door);
            door.transform.position = new Vector3(x + 20, 0, 0);
            // The boss is placed last, after its children and the separate door, lever and saws
            // exist.
            go.transform.position = new Vector3(x, 0, 0);
        });
        return ha;
    }

    /// <summary>The player watches from a ledge high above the boss's floor, out of its reach.</summary>
    static Action Ledge(Player p) { return () => p.transform.position = new Vector3(10, 20, 0); }

    [Fact]
    public void HugeArmorWaitsThenWalksJumpsAndSlamsAtRandomOnlyArrowsInItsEyesHurtItAndItsDeathOpensTheDoorAndDropsACoin()
    {
        Player p = Level();
        // Weapon 2 is unlocked here; the later "Q", "Q" switches AttackID to 2, and only those
        // shots hurt the eyes.
        p.MUI.SL.TempWeapon = 2;
        HugeArmor ha = Boss(10);
        EyesHugeArmor eyes = ha.GetComponentInChildren<EyesHugeArmor>();
        Rigidbody2D body = ha.GetComponent<Rigidbody2D>();
        Game.Keys("wait 45");
        Animator anim = ha.Anim;
        Assert.Equal("Idle", anim.PlayedState(0));
        Assert.Equal(new Vector2(0, 0), body.velocity);

        // The loop records the four behaviours seen: walk (Action 1 with x velocity -4 times the
        // sprite's facing), jump (y above 5), and the layer-1 state whenever the attack collider
        // is on, of which AttackAGround and AttackB must both appear.
        System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
        Action ledge = Ledge(p);
        Assert.True(Until(() => seen.Count == 4, 1500, () =>
        {
            ledge();
            if (ha.Action == 1 && body.velocity.x == -4 * anim.transform.localScale.x) seen.Add("walk");
            if (ha.transform.position.y > 5) seen.Add("jump");
            if (ha.ColliderAttack.enabled) seen.Add(anim.PlayedState(1));
        }));
        Assert.Contains("AttackAGround", seen);
        Assert.Contains("AttackB", seen);

        // Once the boss is on the ground and not in Action 2, a sword hit and a cast on the eyes
        // must leave Life at 10.
        Assert.True(Until(() => ha.GroundA && ha.Action != 2, 200, ledge));
        Hit(p, eyes.transform);
        Game.Keys("wait 10");
        Hit(p, eyes.transform, "S");
        Assert.Equal(10, eyes.Life);

        Game.Keys("Q", "Q");
        Assert.Equal(2, p.AttackID);
        // Each shot waits for the boss to be grounded and not in Action 2 with TimeHit 0, then
        // fires from 6 units left. At most ten shots are allowed, so Life reaches 0 only if each
        // lands.
        for (int shots = 0; eyes.Life > 0 && shots < 10; shots++)
        {
            Assert.True(Until(() => ha.GroundA && ha.Action != 2 && eyes.TimeHit == 0, 200, ledge));
            int life = eyes.Life;
            Action aim = () => p.transform.position = ha.transform.position - new Vector3(6, 0, 0);
            aim();
            Game.Keys("A");
            // This result is not asserted, so a miss only uses up one of the ten shots.
            Until(() => eyes.Life < life, 15, aim);
            // The first arrow is checked closely: Life 9, the red bar scaled to 0.9, and Damage
            // played on layer 2.
            if (life == 10)
            {
                Assert.Equal(9, eyes.Life);
                Assert.Equal(0.9f, eyes.LB.RedBar.transform.localScale.x, 3);
                Assert.Equal("Damage", anim.PlayedState(2));
            }
        }
        Assert.Equal(0, eyes.Life);
        Game.Keys("wait 2");
        // Two frames after Life reaches 0 the boss is dead, tinted red, and has dropped one coin;
        // the door opens within 20 frames and the boss is gone 30 frames later.
        Assert.True(ha.Death);
        Assert.Equal(new Color(1, 0, 0), anim.GetComponent<SpriteRenderer>().material.color);
        Assert.Equal(1, Enemies.Count("GoldCoin(Clone)"));
        Game.Keys("wait 20");
        Assert.True(ha.DoorToOpen.Opened);
        Game.Keys("wait 30");
        Assert.False(ha);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HugeArmorHitInTheEyesDuringItsSlamPutsAwayItsAttackCollider()
    {
        Player p = Level();
        p.MUI.SL.TempWeapon = 2;
        HugeArmor ha = Boss(10);
        EyesHugeArmor eyes = ha.GetComponentInChildren<EyesHugeArmor>();
        Game.Keys("Q", "Q");
        // This waits up to 3000 frames for a slam, Action 3 with the attack collider on, then hits
        // the eyes; 10 frames later the collider must be off.
        Assert.True(Until(() => ha.Action == 3 && ha.ColliderAttack.enabled, 3000, Ledge(p)));
        Action aim = () => p.transform.position = ha.transform.position - new Vector3(6, 0, 0);
        aim();
        Game.Keys("A");
        Assert.True(Until(() => eyes.Life < 10, 15, aim));
        Until(() => false, 10, Ledge(p));
        Assert.False(ha.ColliderAttack.enabled);
    }

    [Fact]
    public void HugeArmorStartsEverySawWhenTheirCountIsOdd()
    {
        // Each count builds a fresh level and boss, then switches EnableSaw on directly and
        // expects every saw moving 20 frames later.
        foreach (int n in new[] { 1, 3 })
        {
            Level();
            HASawManager saws = Boss(10, n).GetComponent<HASawManager>();
            Game.Keys("wait 5");
            saws.EnableSaw = true;
            Game.Keys("wait 20");
            Assert.All(saws.S, s => Assert.False(s.DontMove));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void HugeArmorAfterFiveAttacksLeapsToTheLeverHangsThereWhileTheSawsRunThenDropsBackAndTheSawsStop()
    {
        Player p = Level();
        HugeArmor ha = Boss(10);
        HASawManager saws = ha.GetComponent<HASawManager>();
        Rigidbody2D body = ha.GetComponent<Rigidbody2D>();
        Action ledge = Ledge(p);
        Game.Keys("wait 5");
        // Before the lever phase both saws are still and the first one's collider is off.
        Assert.True(saws.S[0].DontMove && saws.S[1].DontMove);
        Assert.False(saws.S[0].GetComponent<CircleCollider2D>().enabled);

        // Up to 5000 frames for Action 4. By then OtherAttacks has been reset to 0 and the leap
        // has started.
        Assert.True(Until(() => ha.Action == 4, 5000, ledge));
        Assert.Equal(0, ha.OtherAttacks);
        Assert.Equal("JumpingToLever", ha.Anim.PlayedState(1));
        Assert.True(Until(() => ha.Anim.PlayedState(1) == "GrablingLever", 120, ledge));
        Assert.True(Vector3.Distance(ha.Lever.transform.position, ha.Hand.position) < 1);
        // While it grabs the lever, gravity is 0 and the boss must not move for 10 frames, while
        // the saws run with colliders on and S[0] above its start at y 2.
        Assert.Equal(0, body.gravityScale);
        Assert.True(Until(() => saws.EnableSaw, 30, ledge));
        Vector3 hanging = ha.transform.position;
        Until(() => false, 10, ledge);
        Assert.Equal(hanging, ha.transform.position);
        Assert.False(saws.S[0].DontMove || saws.S[1].DontMove);
        Assert.True(saws.S[1].GetComponent<CircleCollider2D>().enabled);
        Assert.True(saws.S[0].transform.position.y > 2);

        // When EnableSaw turns off the boss drops to y 0, gravity returns to 10, and both saws
        // stop within 200 frames.
        Assert.True(Until(() => !saws.EnableSaw, 110, ledge));
        Assert.True(Until(() => ha.transform.position.y == 0 && ha.LastAction != 4, 100, ledge));
        Assert.Equal(10, body.gravityScale);
        Assert.True(Until(() => saws.S[0].DontMove && saws.S[1].DontMove, 200, ledge));

        // an arrow in its eyes while it hangs brings it down and stops the saws
        p.MUI.SL.TempWeapon = 2;
        Game.Keys("Q", "Q");
        // The next hang can take up to 6000 frames; an arrow in the eyes then must clear EnableSaw
        // at once, bring the boss to the ground and stop both saws.
        Assert.True(Until(() => saws.EnableSaw, 6000, ledge));
        EyesHugeArmor eyes = ha.GetComponentInChildren<EyesHugeArmor>();
        Action aim = () => p.transform.position = ha.transform.position - new Vector3(6, 0, 0);
        aim();
        Game.Keys("A");
        Assert.True(Until(() => eyes.Life < 10, 15, aim));
        Assert.False(saws.EnableSaw);
        Assert.True(Until(() => ha.transform.position.y == 0, 100, ledge));
        Assert.True(Until(() => saws.S[0].DontMove && saws.S[1].DontMove, 200, ledge));
        Assert.Empty(Engine.Errors);
    }
}
