/*
 * Plays each boss fight frame by frame. Arena loads a boss scene made of the level set-up plus an
 * arena built by hand, with children named as the boss scripts look them up and prefabs made
 * assets through Engine.Asset. Each test then moves the player, swings the sword through Strike or
 * Hit, and waits with Until for the boss to reach a state. Checks read the boss bar's red scale,
 * clones counted by name and tag, the door, the camera and the active scene. Player, Camera, Bar
 * and BarShown query the scene on every read, so they follow whichever form of the boss is
 * present.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The stand-in has no gravity (ENGINE.md): this plays it for a boss body that its script hands to gravity
/// (a jump, a fall), stopping it on its arena floor as the ground would.</summary>
public class ArenaGravity : MonoBehaviour
{
    /// <summary>
    /// World y where a falling body is stopped. The body is snapped to it, with z set to 0, and its
    /// vertical speed is cleared.
    /// </summary>
    public float Floor;

    void FixedUpdate()
    {
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        Vector2 v = body.velocity;
        // Adds 9.81 times gravityScale of downward speed per step. With gravityScale 3 and a 0.02
        // step, velocity.y falls by about 0.59 each FixedUpdate; with gravityScale 10 it falls by
        // about 1.96.
        v.y -= 9.81f * body.gravityScale * Time.deltaTime;
        // Lands only while falling or at rest, and only when this step's move would reach the
        // floor. A body launched upward through the floor line keeps rising, and a falling one
        // never sinks below it.
        if (v.y <= 0 && transform.position.y + v.y * Time.deltaTime <= Floor)
        {
            transform.position = new Vector3(transform.position.x, Floor, 0);
            v.y = 0;
        }
        // Vector2 is a struct, so the changed copy must be written back for the body to use it.
        body.velocity = v;
    }
}

/// <summary>The bosses, each in a boss scene set up as the example's level plus the boss as its prefab
/// would be; the player's sword (key A) hits them: bar, attack cycle, change of form, door or final cinematic.</summary>
public class BossTests
{
    // ---- building blocks ----

    static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, int layer = 0)
    {
        GameObject go = Scenes.Obj(name, parent, tag, layer);
        // The position is local, so parts placed under a group or a boss root are offsets from
        // that parent.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T A<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = true)
    {
        // Boxes are triggers unless told otherwise, so hurtboxes, sensors and the activator need
        // no flag. Ground passes false to make solid blocks.
        BoxCollider2D box = A<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A prefab asset with the given components; tag "Shot" marks the placeholder shots the tests count.</summary>
    static GameObject Prefab(string name, string tag, params Type[] components)
    {
        GameObject go = Scenes.Obj(name, null, tag);
        // Each listed type is added before the object becomes an asset, so every clone carries it.
        // A null tag leaves the object Untagged, the tag under which bursts and coins are later
        // counted.
        foreach (Type t in components) go.AddComponent(t);
        return Engine.Asset(go);
    }

    static GameObject Sprite(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = O(name, parent, x, y);
        A<SpriteRenderer>(go);
        A<Animator>(go);
        return go;
    }

    /// <summary>A Ground-layer block tagged "Ground" (floor or wall).</summary>
    static void Ground(float x, float y, float w, float h) { Box(O("Block", null, x, y, "Ground", 8), w, h, false); }

    static MetalDoor Door(float x, float y)
    {
        // Built outside any boss group, so the door outlives the boss. DoorOpened finds it by the
        // name MetalDoor, and no arena builds more than one.
        GameObject go = O("MetalDoor", null, x, y);
        MetalDoor door = A<MetalDoor>(go);
        door.Door = O("Door", go);
        O("Collider", go);
        A<SpriteRenderer>(O("LeverDoor", go));
        door.WhiteMaterial = new Material();
        return door;
    }

    /// <summary>The TransformationEffect prefab (a sprite at scale 3) that turns a first form into NewForm[0].</summary>
    static GameObject Effect(GameObject next)
    {
        GameObject te = Prefab("TransformationEffect", null, typeof(SpriteRenderer), typeof(TransformationEffect));
        // The scale set on the asset carries over to each clone of the effect.
        te.transform.localScale = new Vector3(3, 3, 1);
        // NewForm holds the single next form; Throped's own effect gets null there.
        te.GetComponent<TransformationEffect>().NewForm = new[] { next };
        return te;
    }

    /// <summary>The arena entrance: an ActivatorProximity that shows the boss bar and wakes the boss group.</summary>
    static ActivatorProximity Activator(float x, float y, GameObject group)
    {
        ActivatorProximity ap = A<ActivatorProximity>(O("Activator", null, x, y));
        Box(ap.gameObject, 2, 4);
        ap.ActiveLifeBoss = ap.ActiveMonsters = true;
        ap.MonstersGroup = group;
        ap.RandomObjects = new GameObject[0];
        // The group starts inactive, so the boss does nothing until the player reaches the 2 by 4
        // trigger at (x, y). The tests that use it put him there and run two frames before
        // expecting the bar.
        group.SetActive(false);
        return ap;
    }

    /// <summary>A FlameEmission: "StartPoint", "ImpactEffect" and three pooled flames.</summary>
    static FlameEmission Emission(GameObject parent)
    {
        GameObject go = O("FlameEmission", parent);
        FlameEmission fe = A<FlameEmission>(go);
        Sprite("StartPoint", go);
        A<Animator>(O("ImpactEffect", go));
        fe.Flame = Enumerable.Range(0, 3).Select(i => Sprite("Flame", go)).ToArray();
        // Three active flames, each with a body, a 0.5 trigger box and a Flame script, make the
        // pool. The final boss's emitter flames start inactive instead.
        foreach (GameObject f in fe.Flame) { A<Rigidbody2D>(f); Box(f, 0.5f, 0.5f); A<Flame>(f); }
        return fe;
    }

    /// <summary>Loads a boss scene: the example's level set-up (with the details LevelConstructor removes in worlds
    /// B and C, and the camera's clouds in C), the loot prefabs, then the arena.</summary>
    static void Arena(string scene, Action arena)
    {
        Game.Start(scene);
        // The builder is handed to Engine.SetUp under the scene name before LoadScene. One Frame
        // follows, so the arena is in place when the test starts.
        Engine.SetUp(scene, () =>
        {
            Scenes.Level();
            if (scene != "BossA")
                foreach (string part in new[] { "Level/Sensor", "Level/EnemyWall" }) O(scene == "BossB" ? "Mountain02" : "Fortress02", GameObject.Find(part));
            if (scene == "BossC") Camera.Clouds = Enumerable.Range(0, 9).Select(i => O("Cloud", Camera.gameObject)).ToArray();
            // Registered by name so that Resources.Load finds these prefabs, as BeetleBullet does
            // for BurstAcidBall. Each is a bare body with no tag, hence counted under Untagged.
            foreach (string loot in new[] { "GoldCoin", "BurstAcidBall", "BurstEnemyFire" })
                Engine.Register(loot, Prefab(loot, null, typeof(Rigidbody2D)));
            arena();
        });
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
    static CameraPos Camera { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>(); } }
    /// <summary>
    /// GameObject.Find skips inactive objects, so this is false while the bar is hidden as well as
    /// when it is absent.
    /// </summary>
    static bool BarShown { get { return GameObject.Find("Canvas/LifeBoss"); } }
    /// <summary>
    /// The bar's fill is RedBar's x scale, reached through transform.Find so it reads even while
    /// the bar is hidden. A 10-life boss at 9 reads 0.9; one at 0 reads 0.
    /// </summary>
    static float Bar { get { return GameObject.Find("Canvas").transform.Find("LifeBoss/RedBar").localScale.x; } }
    static bool DoorOpened { get { return GameObject.Find("MetalDoor").GetComponent<MetalDoor>().Opened; } }
    /// <summary>
    /// Only active objects with the tag count, and names must match exactly. So "Bullet(Clone)"
    /// leaves out "BeetleBullet(Clone)", and destroyed shots drop out.
    /// </summary>
    static int Count(string name, string tag = "Shot") { return GameObject.FindGameObjectsWithTag(tag).Count(go => go.name == name); }

    /// <summary>The player swings the sword (A held until the swing starts), keeping on the target (dx to its side).</summary>
    static void Strike(GameObject target, float dx = 0)
    {
        Engine.Press(KeyCode.A);
        // A is held for 17 frames and released before the 18th, which registers the key-up. Before
        // each frame the player is put back on the target, so the swing lands wherever the boss
        // has moved.
        for (int i = 0; i < 18; i++)
        {
            // Once the target is destroyed, the check fails and the remaining frames run with the
            // player left where he is.
            if (target) Player.position = target.transform.position + new Vector3(dx, 0, 0);
            if (i == 17) Engine.Release(KeyCode.A);
            Engine.Frame();
        }
    }

    /// <summary>Strikes the target whenever it is out (active) until done.</summary>
    static void Hit(GameObject target, Func<bool> done)
    {
        // The counter rises by 18 per strike (its frame count) and by 1 per idle frame, capping
        // the loop near 6000 frames. Only active targets are struck, since hurtboxes such as the
        // snake's head and the ultra beetle's Body come and go. If done never holds, the Assert
        // fails.
        for (int frames = 0; frames < 6000 && !done(); frames += target.activeInHierarchy ? 18 : 1)
            if (target.activeInHierarchy) Strike(target);
            else Engine.Frame();
        Assert.True(done());
    }

    static void Until(Func<bool> done, int max = 3000)
    {
        // done is checked before each frame, so nothing runs when it already holds. Reaching max
        // frames fails the Assert.
        for (int i = 0; i < max && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    // ---- the boss bar and the change of form; the Warrior boss (BossC) ----

    static GameObject Circle(string name, bool big)
    {
        // Tagged Shot so BarrerCircle(Clone) and BigBarrerCircle(Clone) can be counted; the
        // element sits 3 above the circle's center.
        GameObject circle = Prefab(name, "Shot");
        GameObject element = O("Element", circle, 0, 3);
        A<Rigidbody2D>(element);
        Box(element, 1, 1);
        BarrierElement be = A<BarrierElement>(element);
        be.IsBig = big;
        be.Burst = Prefab("Burst", null);
        O("RotationCenter", element);
        return circle;
    }

    /// <summary>A final-boss flame emitter: "StartPoint" aiming down, "ImpactEffect" and three pooled flames.</summary>
    static FlameEmiterFBoss Emiter(string name, GameObject parent, bool left, bool right)
    {
        GameObject go = O(name, parent, 0, 2);
        FlameEmiterFBoss fe = A<FlameEmiterFBoss>(go);
        fe.ToLeft = left;
        fe.ToRight = right;
        // A z angle of -90 turns StartPoint to face straight down.
        Sprite("StartPoint", go).transform.localEulerAngles = new Vector3(0, 0, -90);
        A<Animator>(O("ImpactEffect", go));
        fe.Flames = Enumerable.Range(0, 3).Select(i => Sprite("Flame", go)).ToArray();
        // Unlike the pool in Emission, these flames start inactive.
        foreach (GameObject f in fe.Flames) { A<Rigidbody2D>(f); Box(f, 0.5f, 0.5f); A<Flame>(f); f.SetActive(false); }
        return fe;
    }

    /// <summary>The Warrior boss or Throped (FinalBossUltra) on the floor at (x, 19.5): root presence trigger and body,
    /// "Sprites" (animator, shoot points, hurtbox "Body", melee collider), side floor checks 2 away.</summary>
    static T Fighter<T>(string name, GameObject group, float x) where T : MonoBehaviour
    {
        GameObject root = O(name, group, x, 19.5f);
        // An 8 by 4 trigger on the root is the presence box. The 2 by 3 Body under Sprites is the
        // hurtbox the tests strike.
        Box(root, 8, 4);
        // ArenaGravity reads this scale, and only Throped gets one, so nothing pulls the Warrior
        // form toward the floor.
        A<Rigidbody2D>(root).gravityScale = 3;
        T boss = A<T>(root);
        GameObject sprites = Sprite("Sprites", root);
        O("DownShootPoint", sprites);
        O("Attack03", sprites);
        Box(O("Body", sprites), 2, 3);
        O("ColliderAttack", sprites);
        O("FloorCheck", root, -2, 0);
        O("FloorCheck2", root, 2, 0);
        return boss;
    }

    static GameObject Throped(GameObject group, float x)
    {
        FinalBossUltra fb = Fighter<FinalBossUltra>("FinalBossUltra", group, x);
        // Child 0 is Sprites, the first child Fighter creates.
        GameObject root = fb.gameObject, sprites = root.transform.GetChild(0).gameObject;
        A<ArenaGravity>(root).Floor = 19.5f;
        fb.Body = root.GetComponent<Rigidbody2D>();
        fb.Anim = sprites.GetComponent<Animator>();
        A<BodyFBUltra>(sprites.transform.Find("Body").gameObject).FBU = fb;
        fb.ColliderAttack = sprites.transform.Find("ColliderAttack").gameObject;
        fb.FloorCheck = root.transform.Find("FloorCheck");
        fb.FloorCheck2 = root.transform.Find("FloorCheck2");
        fb.FloorCheck3 = O("FloorCheck3", root, 0, -0.7f).transform;
        // A 10 by 1 trigger centred 6 left of the root. With the root at x 6 it spans x -5 to 5 at
        // the boss's height; the Beam animator is its child.
        Box(O("Laser", root, -6, 0), 10, 1);
        A<Animator>(O("Beam", root.transform.Find("Laser").gameObject));
        FlameEmiterFBoss main = Emiter("FlameEmiter", root, false, false);
        // The main emitter, 2 above the root, gets two side emitters at the same spot: one sends
        // flames left, the other right.
        main.FlameEmiterToSides = new[] { Emiter("ToLeft", root, true, false).gameObject, Emiter("ToRight", root, false, true).gameObject };
        fb.FlameEmiter = main.gameObject;
        fb.BarrerCircle = Circle("BarrerCircle", false);
        fb.BigBarrerCircle = Circle("BigBarrerCircle", true);
        fb.Burst = Prefab("Burst", null);
        fb.TransformationEffect = Effect(null);
        return root;
    }

    static void Fortress(GameObject group)
    {
        // The floor block is centred at 18.5 and is 1 high, so its top is 19, under bosses
        // standing at 19.5. Walls 1 wide and 4 high at x -12 and 12 span y 19 to 23.
        Ground(0, 18.5f, 60, 1);
        foreach (float x in new[] { -12f, 12f }) Ground(x, 21, 1, 4);
        // A point at (0, 27) above the arena; the Throped test waits for the boss to climb past y
        // 27.
        O("Center", null, 0, 27);
        // The entrance is at x -6, where the tests put the player.
        Activator(-6, 19.5f, group);
    }

    static void Warrior()
    {
        GameObject group = O("Boss");
        WarriorBoss wb = Fighter<WarriorBoss>("WarriorBoss", group, 0);
        GameObject sprites = wb.transform.GetChild(0).gameObject;
        wb.Body = wb.GetComponent<Rigidbody2D>();
        wb.Anim = sprites.GetComponent<Animator>();
        A<BodyWarriorBoss>(sprites.transform.Find("Body").gameObject).WB = wb;
        wb.ColliderAttack = sprites.transform.Find("ColliderAttack").gameObject;
        wb.FloorCheck = wb.transform.Find("FloorCheck");
        wb.FloorCheck2 = wb.transform.Find("FloorCheck2");
        wb.MagicBall = Prefab("MagicBall", "Shot");
        wb.Burst = Prefab("Burst", null);
        // Throped is built without a group and made an asset, so the Warrior's effect brings in
        // FinalBossUltra(Clone).
        wb.TransformationEffect = Effect(Engine.Asset(Throped(null, 0)));
        Fortress(group);
    }

    static WarriorBoss EnterWarrior()
    {
        Arena("BossC", Warrior);
        // The bar is hidden until the player stands in the activator; two frames after he is moved
        // there, it shows.
        Assert.False(BarShown);
        Player.position = new Vector3(-6, 19.5f, 0);
        Engine.Frames(2);
        return GameObject.Find("WarriorBoss").GetComponent<WarriorBoss>();
    }

    [Fact]
    public void BossBarFallsPerHitAndTheTransformationHoldsThePlayerWhileTheNextFormReplacesTheFirst()
    {
        WarriorBoss wb = EnterWarrior();
        Assert.True(BarShown);
        GameObject body = wb.transform.Find("Sprites/Body").gameObject;
        Strike(body);
        // One sword strike takes the bar from 1 to 0.95; the Warrior form then dies with the bar
        // at 0.5.
        Assert.Equal(0.95f, Bar, 4);
        Hit(body, () => wb.Death);
        Assert.Equal(0.5f, Bar, 4);
        Player p = Player.GetComponent<Player>();
        // Waits for the transformation to hold the player. The Warrior is still in the scene at
        // that point and is gone once FinalBossUltra(Clone) appears.
        Until(() => p.InMercant);
        Assert.True(wb);
        Until(() => GameObject.Find("FinalBossUltra(Clone)"));
        Assert.False(wb);
        Assert.True(p.InMercant);
        // The player is let go only when the TransformationEffect clone has disappeared.
        Until(() => !GameObject.Find("TransformationEffect(Clone)"));
        Assert.False(p.InMercant);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void WarriorBossWalksTurnsAtWallsSlashesCastsMagicBallsAndAtItsEndTurnsIntoThroped()
    {
        WarriorBoss wb = EnterWarrior();
        Transform sprites = wb.transform.GetChild(0);
        // The Warrior walks right past x 8, then must come back under 8 facing with x scale 1, so
        // it has turned at the wall at x 12.
        Until(() => wb.transform.position.x > 8);
        Until(() => sprites.localScale.x == 1 && wb.transform.position.x < 8);
        Until(() => wb.ColliderAttack.activeSelf);
        Player.position = wb.transform.position;
        // MagicBall clones carry the Shot tag from Prefab, so Count sees them; six are awaited.
        Until(() => Count("MagicBall(Clone)") >= 6);
        Hit(sprites.Find("Body").gameObject, () => wb.Death);
        Until(() => GameObject.Find("FinalBossUltra(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    // ---- Throped, the final boss (BossC) ----

    [Fact]
    public void ThropedFiresLaserBarriersAndFlameRainAndAtItsEndLoadsTheFinalCinematic()
    {
        Arena("BossC", () =>
        {
            GameObject group = O("Boss"); Throped(group, 6); Fortress(group);
            // A GroundFlame at (20, 25), above the floor, whose Fire and Smoke children start
            // inactive.
            GameObject flame = O("GroundFlame", null, 20, 25);
            A<Rigidbody2D>(flame); Box(flame, 1, 1);
            O("Fire", flame).SetActive(false); O("Smoke", flame).SetActive(false);
            A<GroundFlame>(flame);
        });
        Player.position = new Vector3(-6, 19.5f, 0);
        Engine.Frames(2);
        GameObject groundFlame = GameObject.Find("GroundFlame");
        // Child 1 is Smoke, the second child made. Once it shows, the flame must have no vertical
        // speed.
        Until(() => groundFlame.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, groundFlame.GetComponent<Rigidbody2D>().velocity.y);
        FinalBossUltra fb = GameObject.Find("FinalBossUltra").GetComponent<FinalBossUltra>();
        BoxCollider2D laser = fb.transform.Find("Laser").GetComponent<BoxCollider2D>();
        Until(() => laser.enabled);
        Until(() => !laser.gameObject.activeSelf);
        Until(() => Count("BigBarrerCircle(Clone)") == 1);
        Assert.Equal(1, Count("BarrerCircle(Clone)"));
        Until(() => fb.transform.position.y > 27);
        FlameEmiterFBoss main = fb.FlameEmiter.GetComponent<FlameEmiterFBoss>(), side = main.FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>();
        // A main flame with no parent has left the emitter.
        Until(() => main.Flames[0].transform.parent == null);
        Until(() => side.Activated);
        Assert.InRange(side.transform.position.y, 19, 21);
        Until(() => laser.gameObject.activeSelf);
        // ArenaGravity snaps the body to exactly 19.5, which lets this exact float comparison hold
        // once the boss is down.
        Assert.Equal(19.5f, fb.transform.position.y);
        Assert.False(side.Activated);
        // Hits until the active scene is no longer BossC; Throped's end shows as the load of
        // FinalCinematic.
        Hit(fb.transform.Find("Sprites/Body").gameObject, () => SceneManager.GetActiveScene().name != "BossC");
        Assert.Equal("FinalCinematic", SceneManager.GetActiveScene().name);
        Assert.Empty(Engine.Errors);
    }

    // ---- Giant Beetle (BossA) ----

    static GameObject BeetleUltra()
    {
        GameObject root = Prefab("GiantBeetleUltra", null, typeof(Rigidbody2D), typeof(AudioSource));
        // gravityScale 10 makes ArenaGravity add about 1.96 of downward speed per 0.02 step,
        // landing the body at -43.9.
        root.GetComponent<Rigidbody2D>().gravityScale = 10;
        Box(root, 4, 3, false);
        A<ArenaGravity>(root).Floor = -43.9f;
        GiantBeetleUltra gbu = A<GiantBeetleUltra>(root);
        Sprite("Sprites", root);
        gbu.Body = O("Body", root);
        Box(gbu.Body, 4, 3);
        A<BodyGiantBeetleUltra>(gbu.Body).GBU = gbu;
        // The hurtbox starts inactive; Hit strikes it only while it shows.
        gbu.Body.SetActive(false);
        gbu.ColliderTailAttack = Box(O("Tail", root, 3, 0), 2, 1);
        gbu.ShootPoint = O("ShootPoint", root, -2, 0).transform;
        gbu.Burst = Prefab("Burst", null);
        // Tagged EnemyAttack, not Shot, so the test counts it under that tag. BeetleBullet sets
        // its velocity to 10 times its x scale, so a left-facing bullet moves at (-10, 0); with
        // Linear set, its gravityScale is 0.
        gbu.BeetleBullet = Prefab("BeetleBullet", "EnemyAttack", typeof(Rigidbody2D), typeof(BeetleBullet));
        // A 0.5 trigger box: touching a Ground-tagged block makes a BurstAcidBall and destroys the
        // bullet.
        Box(gbu.BeetleBullet, 0.5f, 0.5f);
        gbu.SoundHit = Scenes.Clips(4);
        return root;
    }

    static void Beetle()
    {
        // The floor top is at -45 (a block at -46, 2 high). The left wall, 2 wide and 20 high at x
        // -30, spans y -50 to -30.
        Ground(0, -46, 200, 2);
        Ground(-30, -40, 2, 20);
        GameObject root = O("GiantBeetle", null, 10, -43.9f);
        Rigidbody2D body = A<Rigidbody2D>(root);
        body.gravityScale = 10;
        A<AudioSource>(root);
        GiantBeetle gb = A<GiantBeetle>(root);
        A<ArenaGravity>(root).Floor = -43.9f;
        GameObject sprites = Sprite("Sprites", root);
        gb.Anim = sprites.GetComponent<Animator>();
        gb.Body = body;
        Box(O("Body", sprites), 4, 3);
        A<BodyGiantBeetle>(sprites.transform.Find("Body").gameObject).GB = gb;
        gb.Nose = O("Nose", sprites, -3, 0).transform;
        gb.FloorCheck = O("FloorCheck", root, -1, -2).transform;
        gb.FloorCheck2 = O("FloorCheck2", root, 1, -2).transform;
        gb.ShootPoint = O("ShootPoint", sprites, -2, 0).transform;
        gb.VenomBall = Prefab("VenomBall", "Shot");
        gb.TransformEffect = Effect(BeetleUltra());
        gb.WhiteMaterial = new Material();
        gb.SoundHit = Scenes.Clips(4);
        // The first form's door, which the ultra form must share, as Assert.Same checks.
        gb.DoorToOpen = Door(-25, -44).gameObject;
    }

    [Fact]
    public void GiantBeetleShootsChargesBumpsTurnsUltraWhichSlamsShootsStraightBulletsAndOpensTheDoor()
    {
        Arena("BossA", Beetle);
        Player.position = new Vector3(0, -44, 0);
        GiantBeetle gb = GameObject.Find("GiantBeetle").GetComponent<GiantBeetle>();
        GameObject message = GameObject.Find("Canvas/Message");
        Assert.Equal("Defeat the giant beetle!", message.GetComponentInChildren<TextMeshProUGUI>().text);
        // The intro message holds the player through Talking and is hidden by the time the bar
        // shows.
        Assert.True(Player.GetComponent<Player>().Talking);
        Until(() => BarShown);
        Assert.False(message.activeSelf);
        Until(() => Count("VenomBall(Clone)") == 4);
        Until(() => Camera.ShakeCamera);
        // The charge shakes the camera and ends with the beetle between x -27 and -20, short of
        // the wall at -30.
        Assert.InRange(gb.transform.position.x, -27, -20);
        Hit(gb.transform.Find("Sprites/Body").gameObject, () => gb.Death);
        Assert.Equal(0.5f, Bar);
        Until(() => GameObject.Find("GiantBeetleUltra(Clone)"));
        GiantBeetleUltra gbu = GameObject.Find("GiantBeetleUltra(Clone)").GetComponent<GiantBeetleUltra>();
        Assert.Same(gb.DoorToOpen, gbu.DoorToOpen);
        Until(() => gbu.ColliderTailAttack.enabled);
        Animator anim = gbu.GetComponentInChildren<Animator>();
        Until(() => anim.GetInteger("PunchAttack") == 2);
        // The player is put 10 to the left so the ultra beetle fires a leftward bullet.
        Player.position = gbu.transform.position + new Vector3(-10, 0, 0);
        Until(() => Count("BeetleBullet(Clone)", "EnemyAttack") == 1);
        Rigidbody2D bullet = GameObject.Find("BeetleBullet(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(-10, 0), bullet.velocity);
        Assert.Equal(0, bullet.gravityScale);
        // These bursts come from bullets meeting the floor.
        Until(() => Count("BurstAcidBall(Clone)", "Untagged") > 0);
        Hit(gbu.Body, () => gbu.Death);
        Assert.Equal(0, Bar);
        // Killing the ultra form leaves the bar at 0 and ten coins.
        Assert.Equal(10, Count("GoldCoin(Clone)", "Untagged"));
        Until(() => !gbu);
        Assert.True(DoorOpened);
        Assert.Empty(Engine.Errors);
    }

    // ---- Witcher (BossB) ----

    static GameObject WitcherUltra()
    {
        GameObject root = Prefab("WitcherUltra", null, typeof(Rigidbody2D), typeof(AudioSource));
        WitcherUltra wu = A<WitcherUltra>(root);
        GameObject sprites = Sprite("Sprites", root);
        Emission(sprites);
        A<Animator>(O("Eyes", sprites));
        Box(O("Body", sprites), 3, 4);
        A<BodyWitcherUltra>(sprites.transform.Find("Body").gameObject).WU = wu;
        wu.LightningObj = Prefab("Lightning", "Shot");
        wu.Mon = new[] { Prefab("Monster", "EnemyTag") };
        wu.Spawner = Prefab("MonsterSpawner", null, typeof(AudioSource), typeof(MonsterSpawner));
        wu.Spawner.GetComponent<MonsterSpawner>().Monster = new GameObject[1];
        wu.SoundHit = Scenes.Clips(4);
        return root;
    }

    static void Witcher()
    {
        // In this arena the level's camera goes by Main CameraMountain; the test finds it under
        // that name at the end to check DefeatBoss.
        GameObject.Find("Main Camera").name = "Main CameraMountain";
        Ground(96, -99, 60, 1);
        // Two wall triggers, 1 wide and 20 high, at x 77 and 115, with no tag.
        foreach (float x in new[] { 77f, 115f }) Box(O("Walls", null, x, -90), 1, 20);
        GameObject group = O("Boss");
        GameObject root = O("Witcher", group, 96, -85);
        A<Rigidbody2D>(root);
        A<AudioSource>(root);
        Witcher w = A<Witcher>(root);
        GameObject sprites = Sprite("Sprites", root);
        Box(O("Body", sprites), 3, 4);
        A<BodyWitcher>(sprites.transform.Find("Body").gameObject).W = w;
        Box(O("Sensor", root, 0, -3), 1, 2);
        A<WitcherSensorGround>(root.transform.Find("Sensor").gameObject);
        w.CircleSPGroup = O("CircleSP", root).transform;
        // Eight circle shoot points 1 above the root, at local x -4 to 3.
        w.CircleShootPoint = Enumerable.Range(0, 8).Select(i => O("Point", w.CircleSPGroup.gameObject, i - 4, 1).transform).ToArray();
        w.ShootDownPoint = O("ShootDownPoint", root, 0, -2).transform;
        w.Bullet = Prefab("Bullet", "Shot");
        // Ten teleport spots 3 apart, from x 82 to 109, with y cycling -84, -85, -86 by i mod 3.
        w.Locations = Enumerable.Range(0, 10).Select(i => O("Location", null, 82 + 3 * i, -84 - i % 3).transform).ToArray();
        w.TeleportEffect = Prefab("TeleportEffect", "Shot", typeof(AudioSource));
        w.TransformEffect = Effect(WitcherUltra());
        w.WhiteMaterial = new Material();
        w.SoundHit = Scenes.Clips(4);
        w.DoorToOpen = Door(118, -97);
        Activator(90, -97, group);
    }

    [Fact]
    public void WitcherTeleportsShootsCircleRainAndAimedTurnsUltraWhichBurnsSpawnsAndStrikesAndOpensTheDoor()
    {
        Arena("BossB", Witcher);
        Player.position = new Vector3(90, -97, 0);
        Engine.Frames(2);
        Witcher w = GameObject.Find("Witcher").GetComponent<Witcher>();
        Assert.True(BarShown);
        // Exactly 48 Bullet clones and at least two teleports come before the rain. The rain
        // brings more than 48, and four more bullets follow it.
        Until(() => Count("Bullet(Clone)") == 48);
        Assert.True(Count("TeleportEffect(Clone)") >= 2);
        Until(() => w.RainShoot);
        float side = w.transform.localScale.x;
        Until(() => w.transform.localScale.x != side);
        Until(() => !w.RainShoot);
        int rain = Count("Bullet(Clone)");
        Assert.True(rain > 48);
        Until(() => Count("Bullet(Clone)") == rain + 4);
        Hit(w.transform.Find("Sprites/Body").gameObject, () => w.Death);
        Until(() => GameObject.Find("WitcherUltra(Clone)"));
        WitcherUltra wu = GameObject.Find("WitcherUltra(Clone)").GetComponent<WitcherUltra>();
        Assert.Equal(-90.9f, wu.transform.position.y);
        Assert.Same(w.DoorToOpen, wu.DoorToOpen);
        FlameEmission flames = wu.GetComponentInChildren<FlameEmission>();
        Until(() => flames.CanEmit);
        bool monster = false, lightning = false;
        // |= keeps each flag once it has been seen, since the monster and the lightning need not
        // be out in the same frame. The non-short-circuit & runs both updates every frame.
        Until(() => (monster |= GameObject.FindGameObjectWithTag("EnemyTag")) & (lightning |= Count("Lightning(Clone)") > 0));
        GameObject body = wu.transform.Find("Sprites/Body").gameObject;
        // The ultra Witcher is moved to x 96 and struck from 1 to its left. Twenty frames later
        // the bar reads 0.45, and the boss has moved right of 96.
        wu.transform.position = new Vector3(96, wu.transform.position.y, 0);
        Strike(body, -1);
        Engine.Frames(20);
        Assert.Equal(0.45f, Bar, 4);
        Assert.True(wu.transform.position.x > 96);
        // Two more monsters on the floor line, at x 80 and 110. After the boss dies, no EnemyTag
        // object may remain.
        for (int i = 0; i < 2; i++) UnityEngine.Object.Instantiate(wu.Mon[0], new Vector3(80 + 30 * i, -97, 0), Quaternion.Euler(0, 0, 0));
        Hit(body, () => wu.Death);
        Assert.Equal(0, Bar);
        Until(() => !wu);
        Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyTag"));
        Assert.True(DoorOpened);
        Assert.True(GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().DefeatBoss);
        Assert.Empty(Engine.Errors);
    }

    // ---- Tri-Demon (BossB) ----

    /// <summary>A demon named as the others find it: "RotationCenter", "Sprite" with "ShootPoint", "AttackCollider"
    /// and the hurtbox "Body" (BodyTDemon).</summary>
    static T Demon<T>(float x, float y, GameObject burst) where T : MonoBehaviour
    {
        GameObject root = O(typeof(T).Name, null, x, y);
        A<Rigidbody2D>(root);
        T demon = A<T>(root);
        // T is only known as a MonoBehaviour, so Burst is set by reflection. Each demon type needs
        // a public field of that name, or GetField gives null.
        typeof(T).GetField("Burst").SetValue(demon, burst);
        O("RotationCenter", root);
        GameObject sprite = Sprite("Sprite", root);
        A<SpriteRenderer>(O("ShootPoint", sprite, -1, 0));
        Box(O("AttackCollider", sprite, -1, 0), 2, 2);
        Box(O("Body", sprite), 2, 2);
        BodyTDemon body = A<BodyTDemon>(sprite.transform.Find("Body").gameObject);
        // Each as cast gives null unless T is that type, so only the matching field is set.
        body.TDF = demon as TriDemonFoice;
        body.TDC = demon as TriDemonCetro;
        body.TDCA = demon as TriDemonCajado;
        return demon;
    }

    static void TriDemon()
    {
        GameObject ways = O("WayPoints", O("MiniBoss"));
        // Six waypoints under MiniBoss/WayPoints, at x -5 to 25 in steps of 6, with y alternating
        // 23 and 14.
        for (int i = 0; i < 6; i++) O("WayPoint", ways, -5 + 6 * i, i % 2 == 0 ? 23 : 14);
        A<LifeHolderTDemon>(O("LifeHolder")).DoorToOpen = Door(30, 14);
        GameObject burst = Prefab("Burst", null);
        TriDemonFoice foice = Demon<TriDemonFoice>(0, 21, burst);
        // A 6 by 4 trigger around the scythe demon, feeding TDemonFoiceSensor, which sets
        // PlayerPresence while the player is inside.
        Box(O("Sensor", foice.gameObject), 6, 4);
        A<TDemonFoiceSensor>(foice.transform.Find("Sensor").gameObject).TDF = foice;
        TriDemonCetro cetro = Demon<TriDemonCetro>(20, 21, burst);
        cetro.ParaliserBullet = Prefab("ParalyzingBullet", null, typeof(Rigidbody2D), typeof(ParalyzingBullet));
        GameObject center = O("Center", cetro.ParaliserBullet);
        O("Flame", center);
        O("FlameB", center);
        A<CircleCollider2D>(center).isTrigger = true;
        cetro.PersecutorBall = EnemiesMoreTests.PersecutorBallPrefab(7).gameObject;
        Demon<TriDemonCajado>(24, 15, burst).CommonBullet = Prefab("CommonBullet", "Shot");
    }

    [Fact]
    public void TriDemonsShareOneBarSlashAndShootParalyseThePlayerSpeedUpAsTheyFallAndOpenTheDoor()
    {
        Arena("BossB", TriDemon);
        Player.position = new Vector3(10, 15, 0);
        Player p = Player.GetComponent<Player>();
        Assert.True(BarShown);
        // LifeHolderTDemon sets the bar as 3 of 3 on Start, so it starts full.
        Assert.Equal(1f, Bar);
        Until(() => p.Talking);
        Vector3 held = Player.position;
        // While Talking, the player is held: 25 frames leave him where he was.
        Engine.Frames(25);
        Assert.Equal(held, Player.position);
        Until(() => !p.Talking);
        Until(() => Count("CommonBullet(Clone)") > 0);
        Until(() => GameObject.Find("TriDemonFoice").GetComponent<TriDemonFoice>().AttackCollider.enabled);
        TriDemonCajado last = GameObject.Find("TriDemonCajado").GetComponent<TriDemonCajado>();
        string[] order = { "TriDemonCetro", "TriDemonFoice", "TriDemonCajado" };
        for (int d = 0; d < 3; d++)
        {
            GameObject demon = GameObject.Find(order[d]);
            Hit(demon.transform.Find("Sprite/Body").gameObject, () => !demon);
            // BossNumber on the last demon falls to 2, then to 1, as the others die.
            if (d < 2) Assert.Equal(2 - d, last.BossNumber);
        }
        Assert.False(BarShown);
        // With the last demon gone, LifeHolderTDemon hides the bar, opens the door and destroys
        // itself after 2 seconds.
        Until(() => !GameObject.Find("LifeHolder"));
        Assert.True(DoorOpened);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SceptreDemonLeftAloneSendsAPersecutorBallThatHomesOnAStillPlayerAndHurtsHim()
    {
        Arena("BossB", TriDemon);
        Player p = Player.GetComponent<Player>();
        foreach (string name in new[] { "TriDemonFoice", "TriDemonCajado" })
        {
            GameObject demon = GameObject.Find(name);
            Hit(demon.transform.Find("Sprite/Body").gameObject, () => !demon);
        }
        Transform cetro = GameObject.Find("TriDemonCetro").transform;
        Until(() =>
        {
            // Keeps the player 5.8 left of and 1.24 below the sceptre demon whenever he is not
            // held, until a PersecutorBall is out.
            if (!p.Talking) Player.position = cetro.position + new Vector3(-5.8f, -1.24f, 0);
            return Count("PersecutorBall(Clone)", "EnemyAttack") > 0;
        });
        float life = p.Life;
        // Within 250 frames the ball must hurt the still player. By then it is gone, and one
        // BurstAcidBall is left.
        Until(() => p.Life < life, 250);
        Assert.Equal(0, Count("PersecutorBall(Clone)", "EnemyAttack"));
        Assert.Equal(1, Count("BurstAcidBall(Clone)", "Untagged"));
    }

    // ---- Evil Golem, Goat head (BossA); Evil Snake (BossB) ----

    static void Golem()
    {
        Ground(0, -21, 60, 1);
        EvilGolen eg = A<EvilGolen>(O("EvilGolen", null, 5, -19));
        GameObject sprites = Sprite("Sprites", eg.gameObject);
        O("ShooterHead", sprites, -1, 2);
        GameObject arms = O("Arms", sprites);
        O("Shooter", arms, -2, 0);
        O("ShooterB", arms, -2, -1);
        Box(O("Body", sprites), 3, 4);
        A<BodyEvilGolen>(sprites.transform.Find("Body").gameObject);
        eg.Bullet = Prefab("Bullet", "Shot");
        eg.KickingBullet = Prefab("KickingBullet", "Shot", typeof(Rigidbody2D));
        // The laser sits 6 left of the golem, with its Beam animator as a child; the test waits
        // for its GolenLaser value to reach 2.
        eg.LaserA = O("Laser", eg.gameObject, -6, 0);
        A<Animator>(O("Beam", eg.LaserA));
        eg.MetalDoorToOpen = Door(-10, -19).gameObject;
    }

    [Fact]
    public void EvilGolemShootsKicksHeadShotsFiresLaserTiresAndWhenKilledHidesTheBarAndOpensTheDoor()
    {
        Arena("BossA", Golem);
        Player.position = new Vector3(0, -19, 0);
        EvilGolen eg = GameObject.Find("EvilGolen").GetComponent<EvilGolen>();
        Animator laser = eg.LaserA.GetComponentInChildren<Animator>();
        Assert.True(BarShown);
        Until(() => Count("Bullet(Clone)") == 6);
        Until(() => Count("KickingBullet(Clone)") == 3);
        Assert.True(GameObject.Find("KickingBullet(Clone)").GetComponent<Rigidbody2D>().velocity.x < 0);
        Until(() => laser.GetInteger("GolenLaser") == 2);
        Until(() => eg.IsTired);
        Assert.False(eg.LaserA.activeSelf);
        GameObject body = eg.transform.Find("Sprites/Body").gameObject;
        Strike(body);
        // One strike leaves 0.9 of the bar.
        Assert.Equal(0.9f, Bar, 4);
        Hit(body, () => eg.Death);
        // One more frame passes before the bar reads as hidden.
        Engine.Frame();
        Assert.False(BarShown);
        Until(() => !eg);
        Assert.True(DoorOpened);
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Tagged Shot. Each Colun moves at its set velocity and destroys itself once past Limits[0] or
    /// Limits[1].
    /// </summary>
    static GameObject Column(string name) { return Prefab(name, "Shot", typeof(Colun)); }

    static void Goat()
    {
        Ground(0, -20.5f, 60, 1);
        GameObject group = O("Boss");
        GameObject root = O("GoatHead", group, 8, -19);
        A<Rigidbody2D>(root).gravityScale = 20;
        Box(root, 2, 2, false);
        A<AudioSource>(root);
        A<LootSpawn>(root);
        GoatHead gh = A<GoatHead>(root);
        // BodyGoatHead sits on the root itself, so Hit and Strike aim at the goat's own object.
        // With 10 life and one point per hit, each hit lowers the bar by 0.1.
        A<BodyGoatHead>(root);
        A<ArenaGravity>(root).Floor = -19;
        Sprite("Sprite", root);
        gh.FloorCheck = O("FloorCheck", root, 0, -1.2f).transform;
        // Scenery limits at x -15 and 15, around the center at x 0.
        gh.ScenaryLimits = new[] { O("LeftLimit", null, -15, -19).transform, O("RightLimit", null, 15, -19).transform };
        gh.Center = O("Center", null, 0, -19).transform;
        gh.OriginalColuns = new[] { Column("Colun"), Column("Colun"), Column("Colun") };
        gh.OriginalSpikeColuns = new[] { Column("SpikeColun"), Column("SpikeColun"), Column("SpikeColun") };
        gh.OriginalRockProjectiles = new[] { Prefab("Rock", "Shot", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AcidBall)) };
        gh.Coluns = new GameObject[1];
        gh.MD = Door(-18, -19);
        gh.HitSound = Scenes.Clips(4);
        // The activator also takes a camera point at (0, -15); the test expects the camera fixed
        // during the fight and freed after the goat dies.
        Activator(-10, -19, group).PositionSetCamera = O("CameraPoint", null, 0, -15).transform;
    }

    static GoatHead EnterGoat()
    {
        Arena("BossA", Goat);
        Player.position = new Vector3(-10, -19, 0);
        Engine.Frames(2);
        return GameObject.Find("GoatHead").GetComponent<GoatHead>();
    }

    [Fact]
    public void GoatHeadRollsColumnsClosesSpikesThrowsRocksLeapsAwayWhenHitAndWhenKilledOpensTheDoor()
    {
        GoatHead gh = EnterGoat();
        Assert.True(Camera.FixedCamera);
        Assert.True(BarShown);
        // A Colun or Rock counts as flung when it is more than 4 from the goat along x.
        Func<string, bool> flung = n => GameObject.FindGameObjectsWithTag("Shot").Any(c => c.name == n && Math.Abs(c.transform.position.x - gh.transform.position.x) > 4);
        bool colun = false, spikes = false, rock = false;
        Until(() => (colun |= flung("Colun(Clone)")) & (spikes |= Count("SpikeColun(Clone)") > 0) & (rock |= flung("Rock(Clone)")));
        Hit(gh.gameObject, () => Bar < 1);
        Assert.Equal(0.9f, Bar, 4);
        float x = gh.transform.position.x;
        // TimeChangeP leaves 0 when the goat leaps after a hit and is back at 0 on landing; the
        // leap must carry it more than 10 along x.
        Until(() => gh.TimeChangeP != 0);
        Until(() => gh.GroundA && gh.TimeChangeP == 0);
        Assert.True(Math.Abs(gh.transform.position.x - x) > 10);
        Hit(gh.gameObject, () => gh.Death);
        Assert.Equal(0, Bar);
        Until(() => !gh);
        Assert.False(Camera.FixedCamera);
        Assert.True(DoorOpened);
        // At least five coins are left after the goat's death.
        Assert.True(Count("GoldCoin(Clone)", "Untagged") >= 5);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoatHeadCountsOneOfTwoFireballsInItsInvulnerabilityAndDestroysTheOneThatHit()
    {
        GoatHead gh = EnterGoat();
        GameObject fireball = Prefab("FireBall", "FireBall", typeof(Rigidbody2D), typeof(SpriteRenderer));
        Box(fireball, 0.5f, 0.5f);
        FireBall f = A<FireBall>(fireball);
        f.Impact = Prefab("Impact", null, typeof(AudioSource));
        f.ImpactSound = Scenes.Clips(3);
        Player.position = new Vector3(-2, -19, 0);
        Engine.Frames(50);
        // Two fireballs made at the same spot meet the goat together. BodyGoatHead takes the first
        // and sets TimeHit to 0.0001, which blocks the second until TimeHit has counted past 0.25
        // seconds and returned to 0. Only the fireball that hit is destroyed, so the bar reads 0.9
        // and exactly one of a and b is gone.
        GameObject a = UnityEngine.Object.Instantiate(fireball, Player.position, Quaternion.Euler(0, 0, 0));
        GameObject b = UnityEngine.Object.Instantiate(fireball, Player.position, Quaternion.Euler(0, 0, 0));
        Until(() => Bar < 1);
        Engine.Frame();
        Assert.Equal(0.9f, Bar, 4);
        Assert.True(!a ^ !b);
        Assert.Equal(new Color(1, 0, 0, 1), gh.GetComponentInChildren<SpriteRenderer>().color);
        Assert.Empty(Engine.Errors);
    }

    static void Snake()
    {
        Ground(96, -99, 60, 1);
        EvilSnake es = A<EvilSnake>(O("EvilSnake", null, 100, -96));
        es.ASource = A<AudioSource>(es.gameObject);
        GameObject sprite = Sprite("Sprite", es.gameObject);
        A<Animator>(O("BaseGolen02", sprite));
        A<Animator>(O("ShootPoint", sprite));
        Sprite("Beam", O("LaserGolen", sprite, -8, 0));
        Box(sprite.transform.Find("LaserGolen").gameObject, 12, 1);
        Emission(sprite);
        // The head trigger, holding BodyEvilSnake with 10 life, starts inactive; Hit strikes it
        // only while it shows.
        es.ColliderHead = O("Head", es.gameObject, 0, 3);
        Box(es.ColliderHead, 2, 2);
        A<BodyEvilSnake>(es.ColliderHead);
        es.ColliderHead.SetActive(false);
        es.BulletRain = Prefab("BulletRain", "Shot", typeof(Rigidbody2D), typeof(EvilSnakeBullet));
        // ArenaGravity with a floor at -1000, far below the arena, lets the rain fall without ever
        // landing.
        A<ArenaGravity>(es.BulletRain).Floor = -1000;
        Box(es.BulletRain, 0.5f, 0.5f);
        A<Animator>(O("Ball", es.BulletRain));
        es.BulletRain.GetComponent<EvilSnakeBullet>().Tails = Enumerable.Range(0, 9).Select(i => Sprite("Tail", es.BulletRain)).ToArray();
        es.DoorToOpen = Door(120, -97);
        es.PresentationSound = es.LaserSound = new AudioClip();
        es.HitSound = es.CastSpellSounds = Scenes.Clips(3);
        // Three FireGround emissions at x 80, 90 and 100, on y -98.
        es.FireGrounds = Enumerable.Range(0, 3).Select(i => Emission(O("FireGround", null, 80 + 10 * i, -98))).ToArray();
    }

    [Fact]
    public void EvilSnakeRainsFireFiresLaserTiresShowingItsHeadWhereItIsHitAndWhenKilledOpensTheDoor()
    {
        Arena("BossB", Snake);
        Player.position = new Vector3(90, -97, 0);
        EvilSnake es = GameObject.Find("EvilSnake").GetComponent<EvilSnake>();
        Assert.Equal("Defeat the demon snake!", GameObject.Find("Canvas/Message").GetComponentInChildren<TextMeshProUGUI>().text);
        Until(() => BarShown);
        // Sixteen rain clones come first, then fire bursts counted under Untagged.
        Until(() => Count("BulletRain(Clone)") == 16);
        Until(() => Count("BurstEnemyFire(Clone)", "Untagged") > 0);
        BoxCollider2D laser = es.Anim.transform.Find("LaserGolen").GetComponent<BoxCollider2D>();
        Until(() => laser.enabled);
        Until(() => es.ColliderHead.activeSelf);
        Strike(es.ColliderHead);
        // One strike on the head leaves 0.9 of the bar.
        Assert.Equal(0.9f, Bar, 4);
        Until(() => es.AttackFlame);
        Until(() => es.FlameEmiter.activeSelf);
        Hit(es.ColliderHead, () => es.Death);
        Assert.Equal(0, Bar);
        Engine.Frame();
        Assert.False(BarShown);
        Until(() => es.Anim.PlayedState(1) == "EvilSnakeDowing");
        Assert.True(DoorOpened);
        Assert.Empty(Engine.Errors);
    }
}
