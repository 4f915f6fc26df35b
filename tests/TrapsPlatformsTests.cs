/*
 * Builds level objects by hand inside a loaded Level_A_001 and drives them with keys and frame
 * counts. Helpers make positioned objects, box colliders, hurting parts tagged EnemyAttack,
 * registered prefabs, and the lever and metal door layouts. Objects are created inside
 * Engine.Build with their fields set before the engine starts them. Tests then read positions,
 * flags, lives and sound counts after set numbers of frames. Hurts holds the shared pattern for
 * traps that must take exactly one life.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

// Levers, doors, elevator, activators, cave entrance; platforms; traps; rolling stones;
// breakable rock and props. Each test loads Level_A_001 (the player stands at (0, 0) on the ground) and adds
// the objects a level would hold, as their prefabs have them.
public class TrapsPlatformsTests
{
    static Player Level()
    {
        // Starts the game directly in the level and returns the player, who stands at the origin.
        Game.Start("Level_A_001");
        return GameObject.Find("Player").GetComponent<Player>();
    }

    static GameObject Put(string name, float x, float y, GameObject parent = null, string tag = null)
    {
        // The position is local, so children put under a parent are offset from it.
        GameObject go = Obj(name, parent, tag);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float w = 1, float h = 1, bool trigger = true)
    {
        // The defaults give a 1 by 1 trigger; pass trigger false for a solid collider the player
        // stands on or bumps into.
        BoxCollider2D box = Add<BoxCollider2D>(go);
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    // A part that hurts: PlayerBody takes a life for the tag "EnemyAttack".
    static GameObject Blade(string name, float x, float y, GameObject parent, float size = 1)
    {
        GameObject go = Put(name, x, y, parent, "EnemyAttack");
        Box(go, size, size);
        return go;
    }

    /// <summary>
    /// Registers a new empty object as an asset; whatever instantiates it produces objects named
    /// with (Clone), which the tests look for.
    /// </summary>
    static GameObject Prefab(string name) { return Engine.Asset(Obj(name)); }

    // Lever prefab: trigger, sound, turning handle, hint balloon; inspector arrays are empty, never null.
    static Lever NewLever(GameObject door = null)
    {
        // At x 0.5 the lever is inside the sword's reach from the origin; its arrays are set empty
        // so loops over them find nothing.
        GameObject go = Put("Lever", 0.5f, 0);
        Box(go);
        Add<AudioSource>(go);
        Lever lever = Add<Lever>(go);
        lever.LeverObj = Put("LeverObj", 0, 0, go);
        lever.Baloon = Put("Baloon", 0, 1.5f, go);
        lever.Sound = new AudioClip();
        lever.MetalDoor = door;
        lever.FallPlatform = lever.MovePlatform = lever.ShooterObj = new GameObject[0];
        return lever;
    }

    static MetalDoor NewDoor(float x)
    {
        GameObject go = Put("MetalDoor", x, 0);
        MetalDoor door = Add<MetalDoor>(go);
        // The door's solid part is 1 wide and 5 tall; the separate Door child is what rises, to y
        // 5.16 or more, when the door is open.
        Box(Put("Collider", 0, 0, go), 1, 5, false);
        door.Door = Put("LeverDoor", 0, 0, go);
        Add<SpriteRenderer>(door.Door);
        door.WhiteMaterial = new Material();
        return door;
    }

    // ---- levers, metal doors, elevator, proximity activators, cave entrance ----

    [Fact]
    public void SwordHitTurnsLeversThatOpenTheirDoorsAndTheStopwatchOneClosesItAgain()
    {
        // Both levers stand at x 0.5, so one attack turns both; the timed one has a TimeLimit of
        // 1.
        Level();
        Lever plain = null, timed = null;
        MetalDoor door = null, timedDoor = null;
        Engine.Build(() =>
        {
            door = NewDoor(10);
            timedDoor = NewDoor(14);
            plain = NewLever(door.gameObject);
            timed = NewLever(timedDoor.gameObject);
            timed.HaveStopwatch = true;
            timed.TimeLimit = 1;
        });
        Engine.Frames(2);
        // The hint balloon shows while the player is near and hides once the lever turns; the
        // handle ends tilted between 45 and 60 degrees.
        Assert.True(plain.Baloon.activeSelf);
        Game.Keys("A", "wait 25");
        Assert.False(plain.Baloon.activeSelf);
        Assert.Equal(1, plain.GetComponent<AudioSource>().OneShots);
        Assert.InRange(plain.LeverObj.transform.eulerAngles.z, 45f, 60f);
        Assert.True(door.Opened && timedDoor.Opened);
        Assert.True(door.Door.transform.localPosition.y >= 5.16f);

        // After 50 more frames the stopwatch door has shut again, while the plain door stays open.
        Game.Keys("wait 50");
        Assert.True(door.Opened && door.Door.transform.localPosition.y >= 5.16f);
        Assert.False(timedDoor.Opened);
        Assert.True(timedDoor.Door.transform.localPosition.y <= 0);

        // A second hit opens the timed door again, but the plain lever plays no second sound.
        Game.Keys("A", "wait 25");
        Assert.True(timedDoor.Opened);
        Assert.Equal(1, plain.GetComponent<AudioSource>().OneShots);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeverStartsTheElevatorThatRisesCallingMonstersAndStopsAtTheTop()
    {
        Level();
        Elevator elevator = null;
        Engine.Build(() =>
        {
            GameObject[] monsters = new GameObject[7];
            // Seven monster assets feed the spawn effect, whose IDMonster picks one of them, 0 to
            // 6.
            for (int i = 0; i < 7; i++) monsters[i] = Engine.Asset(Obj("Monster" + i, null, "EnemyTag"));
            GameObject effect = Obj("SpawnEffect");
            Add<AudioSource>(effect);
            MonsterSpawner spawner = Add<MonsterSpawner>(effect);
            spawner.Monster = monsters;
            spawner.TeleportSound = new AudioClip();
            Engine.Asset(effect);

            GameObject go = Put("Elevator", 20, 0);
            elevator = Add<Elevator>(go);
            elevator.Velocity = 5;
            elevator.SpawnFrequence = 0.1f;
            elevator.SpawnEffect = effect;
            elevator.ElevatorObj = Put("Floor", 0, 0, go, "Platform");
            elevator.Points = new[] { Put("Bottom", 0, 0, go), Put("Top", 0, 3, go) };
            elevator.SpawnPoints = new GameObject[6];
            // Spawn points sit 6 above the elevator at x = 3i - 8, that is -8, -5, -2, 1, 4 and 7.
            for (int i = 0; i < 6; i++) elevator.SpawnPoints[i] = Put("SpawnPoint" + i, 3 * i - 8, 6, go);
            NewLever().ElevatorObj = go;
        });
        Game.Keys("wait 10");
        Assert.Equal(0f, elevator.ElevatorObj.transform.localPosition.y);
        // Within 30 frames of the lever the floor rises to between 2 and 2.11, Active clears while
        // AlreadyMove stays set, and a spawn effect clone appears.
        Game.Keys("A", "wait 30");
        Assert.True(elevator.AlreadyMove);
        Assert.False(elevator.Active);
        Assert.InRange(elevator.ElevatorObj.transform.localPosition.y, 2f, 2.11f);
        GameObject spawn = GameObject.Find("SpawnEffect(Clone)");
        Assert.InRange(spawn.GetComponent<MonsterSpawner>().IDMonster, 0, 6);

        // 80 frames later the floor has not moved, and the effect is gone, leaving a monster that
        // carries MonsterKillCounter.
        Game.Keys("wait 80");
        Assert.InRange(elevator.ElevatorObj.transform.localPosition.y, 2f, 2.11f);
        GameObject monster = GameObject.FindGameObjectWithTag("EnemyTag");
        Assert.StartsWith("Monster", monster.name);
        Assert.NotNull(monster.GetComponent<MonsterKillCounter>());
        Assert.False(spawn);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EnteringTheArenaFixesTheCameraShowsTheBossBarWakesMonstersAndShutsTheDoor()
    {
        Player p = Level();
        ActivatorProximity arena = null, exit = null;
        MetalDoor door = null;
        GameObject monsters = null, chest = null;
        Engine.Build(() =>
        {
            // The door at x -3 starts open and is listed in ObjectToActive, which together with
            // CloseDoor shuts it when the arena trigger fires.
            door = NewDoor(-3);
            door.StartOpened = true;
            GameObject go = Put("Arena", 5, 0);
            Box(go, 2, 4);
            arena = Add<ActivatorProximity>(go);
            arena.CloseDoor = true;
            arena.ObjectToActive = new[] { door.gameObject };
            arena.ActiveLifeBoss = true;
            arena.ActiveMonsters = true;
            arena.MonstersGroup = monsters = Obj("Monsters", null, null, 0, false);
            arena.PositionSetCamera = Put("CameraPoint", 6, 3).transform;
            arena.RandomObjects = new GameObject[0];
            go = Put("ArenaExit", 9, 0);
            Box(go, 2, 4);
            exit = Add<ActivatorProximity>(go);
            exit.NormalizeCamera = true;
            exit.RandomObjects = new[] { chest = Obj("Chest", null, null, 0, false) };
            exit.ObjectToActive = new GameObject[0];
        });
        Game.Keys("wait 70");
        Assert.True(door.Opened);
        // 25 frames of RightArrow at 0.2 per frame bring the player to about x 5, into the 2-wide
        // arena trigger.
        Game.Keys("RightArrow 25", "wait 10");
        GameObject camera = GameObject.Find("Main Camera");
        Assert.True(camera.GetComponent<CameraPos>().FixedCamera);
        // The vectors are compared as strings so tiny float differences don't fail the camera
        // check.
        Assert.Equal(new Vector3(6, 3, 0).ToString(), camera.transform.position.ToString());
        Assert.True(GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.activeSelf);
        Assert.True(monsters.activeSelf);
        Assert.False(door.Opened);
        Assert.True(door.Door.transform.localPosition.y <= 0);
        // The arena trigger deactivates itself, so it fires once.
        Assert.False(arena.gameObject.activeSelf);

        // Reaching the exit at x 9 lets the camera follow the player again and shows the chest
        // from RandomObjects. The exit trigger is destroyed, which Assert.False on the object
        // detects.
        Game.Keys("RightArrow 20", "wait 2");
        Assert.False(camera.GetComponent<CameraPos>().FixedCamera);
        Assert.Equal(p.transform.position.x, camera.transform.position.x);
        Assert.True(chest.activeSelf);
        Assert.False(exit);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AttackAtACaveEntranceFadesToBlackAndTakesThePlayerIntoTheCave()
    {
        Player p = Level();
        ManagerUI ui = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        GameObject fade = GameObject.Find("Canvas/BlackFade");
        SpriteRenderer sky = null;
        CaveEntrance cave = null;
        GameObject outside = null, inside = null;
        Engine.Build(() =>
        {
            // TutorialCave gets an Image child to receive the button sprite, and the sky is the
            // first child of the main camera.
            Add<Image>(UI("Image", ui.TutorialCave));
            sky = Add<SpriteRenderer>(GameObject.Find("Main Camera").transform.GetChild(0).gameObject);
            outside = Obj("Forest", null, "Background");
            inside = Obj("CaveWall", null, "CaveBackground");
            GameObject go = Put("CaveEntrance", 0.5f, 0);
            Box(go, 1, 3);
            cave = Add<CaveEntrance>(go);
            cave.IsEntrance = true;
            cave.ImageButton = Sprites(3);
            cave.PositionB = Put("InsideCave", 40, 5).transform;
        });
        Game.Keys("wait 15");
        // Standing at the entrance shows the tutorial with ImageButton[1] and registers this cave
        // in PlayerBtns as CE.
        Assert.True(ui.TutorialCave.activeSelf);
        Assert.Same(cave.ImageButton[1], ui.TutorialCave.transform.Find("Image").GetComponent<Image>().sprite);
        Assert.Same(cave, GameObject.Find("Canvas").GetComponent<PlayerBtns>().CE);

        // The attack starts the fade and holds the player (InMercant true) before he is moved.
        Game.Keys("A", "wait 10");
        Assert.True(p.InMercant);
        Assert.True(fade.activeSelf);
        Assert.Equal(0f, p.transform.position.x);
        // 20 frames later he is at PositionB (40, 5) and InCave is set. The Background object is
        // hidden and the CaveBackground one shown, the sky's red channel is 0, and the tutorial is
        // closed.
        Game.Keys("wait 20");
        Assert.Equal(new Vector3(40, 5, 0).ToString(), p.transform.position.ToString());
        Assert.True(ui.InCave);
        Assert.False(outside.activeSelf);
        Assert.True(inside.activeSelf);
        Assert.Equal(0f, sky.color.r);
        Assert.False(ui.TutorialCave.activeSelf);
        // 30 more frames end the fade, release the player and clear Enter.
        Game.Keys("wait 30");
        Assert.False(p.InMercant);
        Assert.False(fade.activeSelf);
        Assert.False(cave.Enter);
        Assert.Empty(Engine.Errors);
    }

    // ---- platforms ----

    [Fact]
    public void MovingPlatformStartsWhenThePlayerStepsOnItAndCarriesHim()
    {
        Player p = Level();
        Platform platform = null;
        Engine.Build(() =>
        {
            // 3 wide and centred at x 2.5, the platform spans 1 to 4 just below the player's feet,
            // and it starts at its first waypoint.
            GameObject go = Put("MovingPlatform", 2.5f, -0.9f, null, "Platform");
            Box(go, 3, 1, false);
            Add<SpriteRenderer>(go);
            platform = Add<Platform>(go);
            platform.ActiveOnContact = true;
            platform.WayPoints = new[] { Put("A", 2.5f, -0.9f).transform, Put("B", 9, -0.9f).transform };
        });
        Game.Keys("wait 10");
        Assert.False(platform.Active);
        Assert.Equal(2.5f, platform.transform.position.x);
        // Five frames of walking put the player on it; ActiveOnContact then starts it, and the
        // platform becomes his parent.
        Game.Keys("RightArrow 5", "wait 2");
        Assert.True(platform.Active);
        Assert.Same(platform.transform, p.transform.parent);
        // The player's offset from the platform is kept while it travels toward B at x 9, so he is
        // carried along.
        float offset = p.transform.position.x - platform.transform.position.x;
        Game.Keys("wait 50");
        Assert.InRange(platform.transform.position.x, 6f, 7.6f);
        Assert.Equal(offset, p.transform.position.x - platform.transform.position.x, 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeverReleasesAFallingPlatformThatCrumblesUnderThePlayerAndComesBack()
    {
        Level();
        FallPlatform fall = null;
        Engine.Build(() =>
        {
            // The lever lists the holder, not the platform itself, in FallPlatform.
            GameObject holder = Put("FallPlatforms", 0, -0.9f);
            GameObject go = Put("FallPlatform", 0, 0, holder, "Ground");
            Put("Sensor", 0, 0.6f, go);
            Add<SpriteRenderer>(go);
            fall = Add<FallPlatform>(go);
            fall.Colliders = new[] { Box(go, 3, 1, false), Box(go, 3, 1.4f) };
            fall.DestructEffect = Prefab("Crumble");
            Lever lever = NewLever();
            lever.Platforms = true;
            lever.FallPlatform = new[] { holder };
        });
        // Before the lever, the platform waits 1 below its place with its solid collider off.
        Game.Keys("wait 60");
        Assert.False(fall.Colliders[0].enabled);
        Assert.Equal(-1f, fall.transform.localPosition.y);

        // Once released it is solid, fully opaque and back at y 0 under the player.
        Game.Keys("A", "wait 30");
        Assert.True(fall.Colliders[0].enabled && fall.Sensor.activeSelf);
        Assert.Equal(1f, fall.GetComponent<SpriteRenderer>().material.color.a);
        Assert.Equal(0f, fall.transform.localPosition.y, 3);
        // It holds through 90 frames of standing and crumbles within 15 more: colliders and sensor
        // off, alpha 0 and a Crumble clone spawned. 150 frames later it is back.
        Game.Keys("wait 90");
        Assert.True(fall.Colliders[0].enabled);
        Game.Keys("wait 15");
        Assert.False(fall.Colliders[0].enabled || fall.Sensor.activeSelf);
        Assert.Equal(0f, fall.GetComponent<SpriteRenderer>().material.color.a);
        Assert.True(GameObject.Find("Crumble(Clone)"));
        Game.Keys("wait 150");
        Assert.True(fall.Colliders[0].enabled && fall.Sensor.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FalsePlatformTurnsPassableFromBelowAndWhenThePlayerPressesDownOnIt()
    {
        Player p = Level();
        // Uses the FalsePlatform and Sensor already in the level's Scenery, moving the sensor to x
        // 4 and doubling its size.
        Transform level = GameObject.FindGameObjectWithTag("Scenery").transform;
        GameObject platform = level.Find("FalsePlatform/Collision").gameObject;
        Transform sensor = level.Find("Sensor/Collision");
        sensor.position = new Vector3(4, 0, 0);
        sensor.localScale = new Vector3(2, 2, 1);
        // The layer reads 14 once the player has walked 20 frames and 8 again after 15 more.
        Game.Keys("RightArrow 20");
        Assert.Equal(14, platform.layer);
        Game.Keys("RightArrow 15");
        Assert.Equal(8, platform.layer);

        // Placed 0.9 below the player, the platform sets Near. DownArrow switches its layer to 14,
        // and 16 frames later it is back on 8.
        platform.transform.position = p.transform.position + new Vector3(0, -0.9f, 0);
        Game.Keys("wait 2");
        Assert.True(platform.GetComponent<FalsePlataform>().Near);
        Game.Keys("DownArrow");
        Assert.Equal(14, platform.layer);
        Game.Keys("wait 16");
        Assert.Equal(8, platform.layer);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PendulumTurnsWithItsSeatLevelAndTheSpikedPlatformFlipsInTurn()
    {
        Level();
        GameObject center = null, seat = null, spiked = null;
        Engine.Build(() =>
        {
            // The seat hangs 4 below the centre at (10, 5). At Velocity 90 the centre has turned
            // 90 degrees after 50 frames, which swings (0, -4) to (4, 0) and puts the seat at (14,
            // 5).
            GameObject go = Put("Pendulum", 10, 5);
            center = Put("Center", 0, 0, go);
            seat = Put("Seat", 0, -4, center, "Platform");
            PendulumPlataform pendulum = Add<PendulumPlataform>(go);
            pendulum.Velocity = 90;
            pendulum.NumberOfArms = 1;
            pendulum.Plataform = new[] { seat };
            spiked = Put("SpikedPlatform", -10, 0);
            Add<PlatformWithSpikes>(spiked);
        });
        Game.Keys("wait 50");
        Assert.Equal(90f, center.transform.eulerAngles.z, 0);
        Assert.Equal(14f, seat.transform.position.x, 1);
        Assert.Equal(5f, seat.transform.position.y, 1);
        // eulerAngles wraps into 0 to 360, so a level seat reads near 0 or near 360.
        float tilt = seat.transform.eulerAngles.z;
        Assert.True(tilt < 2 || tilt > 358, "seat tilted " + tilt);
        Assert.Equal(0f, spiked.transform.eulerAngles.z);
        // The spiked platform has flipped to 180 after 120 frames in all and is back at 0 after
        // 240.
        Game.Keys("wait 70");
        Assert.Equal(180f, spiked.transform.eulerAngles.z, 2);
        Game.Keys("wait 120");
        Assert.Equal(0f, spiked.transform.eulerAngles.z);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MushroomBouncesTheFallingPlayerButNotTheOneStandingOnIt()
    {
        Player p = Level();
        Engine.Build(() =>
        {
            GameObject go = Put("Mushroom", 0, -0.9f);
            Box(go);
            Add<MushroomJump>(go).ForceY = 30;
        });
        // Standing on the mushroom gives no bounce: the vertical speed stays 0.
        Game.Keys("wait 5");
        Assert.Equal(0f, p.Body.velocity.y);
        // A falling speed of -10 is replaced by ForceY 30 on the next frame, without the jump
        // animation, and lifts the player above y 2 within five frames.
        p.Body.velocity = new Vector2(0, -10);
        Engine.Frame();
        Assert.Equal(30f, p.Body.velocity.y);
        Assert.Equal(0, p.Anim.GetInteger("Jump"));
        Engine.Frames(5);
        Assert.True(p.transform.position.y > 2);
        Assert.Empty(Engine.Errors);
    }

    // ---- traps hurt the player ----

    // A fresh level with one trap: its script brings its blade onto the player, who loses one life.
    static void Hurts(Action build)
    {
        // Each call loads a fresh level with three lives and runs up to 100 frames until one life
        // is lost.
        Player p = Level();
        Engine.Build(build);
        int frames = 0;
        while (p.Life == 3 && frames < 100) { Engine.Frame(); frames++; }
        Assert.Equal(2f, p.Life);
        // At least 4 frames must pass, so the trap has to bring its blade onto the player rather
        // than start on him; 100 would mean it never hit.
        Assert.InRange(frames, 4, 99);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AxeSawSpikeStickPresserAndStarsHurtThePlayerWhenTheyReachHim()
    {
        GameObject axe = null, saw = null, crusher = null;
        Hurts(() =>
        {
            // The axe centre is at (-3, 0) with the blade 3 below it. A 90-degree swing carries
            // (0, -3) to (3, 0), onto the player, and the short curve makes the swing quick.
            axe = Put("Axe", -3, 0);
            Add<AudioSource>(axe);
            Axe a = Add<Axe>(axe);
            a.Limited = true;
            a.WooshSound = new AudioClip();
            a.Curve = new AnimationCurve { keys = new[] { new Vector2(0, 0), new Vector2(0.02f, 1) } };
            Add<SpriteRenderer>(Blade("Blade", 0, -3, Put("AxeCenter", 0, 0, axe)));
        });
        // The swing plays its woosh once.
        Assert.Equal(1, axe.GetComponent<AudioSource>().OneShots);

        Hurts(() =>
        {
            // The spin clip is registered by name. The saw runs from -5 to 5 through the player,
            // turning, with its AudioSource enabled and looping.
            Engine.Register("SpinBlade", new AudioClip(2f));
            saw = Blade("Saw", -5, 0, null);
            Add<SpriteRenderer>(saw);
            Add<Saw>(saw).WayPoints = new[] { Put("From", -5, 0).transform, Put("To", 5, 0).transform };
        });
        Assert.NotEqual(0f, saw.transform.eulerAngles.z);
        Assert.True(saw.GetComponent<AudioSource>().enabled && saw.GetComponent<AudioSource>().loop);

        Hurts(() =>
        {
            // Same reach as the axe: spikes 3 below a centre at x -3, turning at 180.
            GameObject stick = Put("SpikesStick", -3, 0);
            SpikesStick s = Add<SpikesStick>(stick);
            s.Velocity = 180;
            s.Center = Put("Center", 0, 0, stick);
            Blade("Spikes", 0, -3, s.Center);
        });

        Hurts(() =>
        {
            // The presser is at y 4 with its floor point at 4 - 5.5 = -1.5. The crusher stops when
            // its edge, 0.5 below it, meets that point, near y -1; it is then kinematic and the
            // Presser disabled.
            GameObject presser = Put("Presser", 0, 4);
            Box(presser, 2, 10);
            Presser press = Add<Presser>(presser);
            press.Velocity = 10;
            crusher = Blade("Crusher", 0, 0, presser);
            Add<Rigidbody2D>(crusher);
            press.LimitPoint = Put("Edge", 0, -0.5f, crusher).transform;
            press.MaxLimitPoint = Put("Floor", 0, -5.5f, presser).transform;
        });
        Game.Keys("wait 20");
        Assert.InRange(crusher.transform.position.y, -1.05f, -0.75f);
        Assert.True(crusher.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(crusher.transform.parent.GetComponent<Presser>().enabled);

        Hurts(() =>
        {
            // Three small stars around x 1 take a single life.
            GameObject stars = Put("Stars", 1, 0);
            Add<StarsDamage>(stars).Stars = new[] { Blade("Star0", 0, 0, stars, 0.5f), Blade("Star1", 0, 0.3f, stars, 0.5f), Blade("Star2", 0, -0.3f, stars, 0.5f) };
        });
    }

    [Fact]
    public void CeilingSpikeShakesWhenThePlayerPassesUnderFallsOnHimAndSticksInTheGround()
    {
        Player p = Level();
        FallSpikes spike = null;
        GameObject sprite = null, spikes = null;
        GroundSensorSpikesFall landing = null;
        Engine.Build(() =>
        {
            // The spike hangs at y 6, and its 12-tall trigger offset by -6 reaches from -6 to 6,
            // covering the player below.
            GameObject go = Put("FallSpikes", 0, 6);
            Add<Rigidbody2D>(go);
            Box(go, 1, 12).offset = new Vector2(0, -6);
            sprite = Put("Sprites", 0, 0, go);
            Add<SpriteRenderer>(sprite);
            spikes = Blade("Spikes", 0, -0.5f, go);
            spike = Add<FallSpikes>(go);
            spike.WhiteMaterial = new Material();
            GameObject sensor = Put("GroundSensor", 0, -1, go);
            Box(sensor, 0.5f, 0.5f);
            landing = Add<GroundSensorSpikesFall>(sensor);
            landing.FS = spike;
        });
        // Two frames in, the sprite's material is WhiteMaterial.
        Engine.Frames(2);
        Assert.Same(spike.WhiteMaterial, sprite.GetComponent<SpriteRenderer>().material);
        Rigidbody2D body = spike.GetComponent<Rigidbody2D>();
        // After 20 frames the spike still hangs with gravity 0 and the player unhurt; 6 more
        // frames set its gravity to 7 without any sideways move.
        Game.Keys("wait 20");
        Assert.Equal(0f, body.gravityScale);
        Assert.Equal(3f, p.Life);
        Game.Keys("wait 6");
        Assert.Equal(7f, body.gravityScale);
        Assert.Equal(0f, spike.transform.position.x);
        // no gravity in the stand-in: the test pulls the spike down as gravity would
        for (int i = 0; i < 60 && spike.enabled; i++)
        {
            // The pull is added only while the body is dynamic, so it stops once the spike turns
            // kinematic; the loop ends when the spike disables itself or after 60 frames.
            if (!body.isKinematic) body.velocity = new Vector2(0, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
            Engine.Frame();
        }
        // The fall took one life, the Spikes part is off, and the body rests kinematic with no
        // speed.
        Assert.Equal(2f, p.Life);
        Assert.False(spike.enabled || spike.Fall || spikes.activeSelf);
        Assert.True(body.isKinematic);
        Assert.Equal(0f, body.velocity.y);
        // 10 frames later the ground sensor has disabled itself, and the spike sits between y -0.6
        // and 0.5.
        Game.Keys("wait 10");
        Assert.False(landing.enabled);
        Assert.InRange(spike.transform.position.y, -0.6f, 0.5f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MechanicalSpikesHurtWhileArmedAndSinkWhenDisarmed()
    {
        Player p = Level();
        GameObject trap = null, spikes = null;
        Engine.Build(() =>
        {
            trap = Put("MecanicSpikes", 0, 0);
            Add<AudioSource>(trap);
            spikes = Blade("Spikes", 0, 0, trap);
            Add<SpriteRenderer>(spikes);
            // The spikes start armed on top of the player and take a life within two frames.
            Add<MecanicSpikes>(trap).Sounds = Clips(3);
        });
        Game.Keys("wait 2");
        Assert.Equal(2f, p.Life);
        // 100 frames later they are disarmed, with the collider off and sunk to -2.5 or lower, and
        // cause no more damage. 100 more re-arm them at -1 and take the second life.
        Game.Keys("wait 100");
        Assert.False(spikes.GetComponent<BoxCollider2D>().enabled);
        Assert.True(spikes.transform.localPosition.y <= -2.5f);
        Assert.Equal(2f, p.Life);
        Game.Keys("wait 100");
        Assert.True(spikes.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(-1f, spikes.transform.localPosition.y, 3);
        Assert.Equal(1f, p.Life);
        Assert.True(trap.GetComponent<AudioSource>().OneShots >= 3);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FlameJetHurtsThePlayerAndItsFlamesGoBackToTheEmitterToFireAgain()
    {
        Player p = Level();
        FlameEmission jet = null;
        GameObject[] flames = new GameObject[2];
        Engine.Build(() =>
        {
            GameObject go = Put("FlameStatue", 5, 0);
            Add<Animator>(Put("StartPoint", 0, 0, go));
            Add<Animator>(Put("ImpactEffect", 0, 0, go));
            for (int i = 0; i < 2; i++)
            {
                // Two flames wait inactive under the statue as a pool.
                flames[i] = Obj("Flame", go, "EnemyAttack", 0, false);
                Box(flames[i]);
                Add<Animator>(flames[i]);
                Add<Rigidbody2D>(flames[i]);
                Add<Flame>(flames[i]);
            }
            jet = Add<FlameEmission>(go);
            jet.Flame = flames;
            jet.ToLeft = true;
            jet.CanEmit = true;
        });
        // Within six frames the first flame is fired, unparented and moving left at 20 toward the
        // player 5 units away.
        Game.Keys("wait 6");
        Assert.True(flames[0].activeSelf);
        Assert.Null(flames[0].transform.parent);
        Assert.Equal(-20f, flames[0].GetComponent<Rigidbody2D>().velocity.x);
        int frames = 0;
        while (p.Life == 3 && frames++ < 30) Engine.Frame();
        Assert.Equal(2f, p.Life);
        Assert.False(flames[0].activeSelf);
        Assert.Same(jet.transform, flames[0].transform.parent);
        Game.Keys("wait 2");
        Assert.True(flames[0].activeSelf);
        Assert.Null(flames[0].transform.parent);
        Assert.Equal(-20f, flames[0].GetComponent<Rigidbody2D>().velocity.x);
        Assert.Empty(Engine.Errors);
    }

    // ---- rolling stones ----

    [Fact]
    public void RollingStonesComeInTurnAfterTheTutorialCarryThePlayerAndEndAtTheDestroyer()
    {
        Player p = Level();
        Engine.Build(() =>
        {
            GameObject stone = Obj("RollingStone");
            Add<Rigidbody2D>(stone);
            Add<CircleCollider2D>(stone).radius = 1;
            Add<Animator>(Put("Sprite", 0, 0, stone));
            RollingStone rolling = Add<RollingStone>(stone);
            rolling.Roll = true;
            rolling.Tutorial = Put("Tutorial", 0, 2, stone);
            GameObject top = Put("Sensor", 0, 1, stone, "RollingStone");
            Box(top, 4, 1);
            Add<SensorRollingStone>(top);
            // The spawner starts inactive; the tutorial activator, which overlaps the player,
            // enables it and shows the message.
            GameObject spawner = Put("StoneSpawner", 4, -1);
            spawner.SetActive(false);
            SpawnerRollingStone s = Add<SpawnerRollingStone>(spawner);
            // Each stone spawned from this asset is a RollingStone(Clone) given velocity 5.
            s.Stone = Engine.Asset(stone);
            s.VelocityToSet = 5;
            GameObject go = Put("StoneTutorial", 0, 0);
            Box(go);
            ActivatorProximity tutorial = Add<ActivatorProximity>(go);
            tutorial.ShowTutorialStone = true;
            tutorial.StoneSpawner = spawner;
            tutorial.ObjectToActive = tutorial.RandomObjects = new GameObject[0];
            Add<DestroyerStones>(Box(Put("StoneEnd", 16, 0), 1, 10).gameObject);
        });
        Engine.Frames(3);
        GameObject first = GameObject.Find("RollingStone(Clone)");
        GameObject message = GameObject.Find("Canvas").GetComponent<ManagerUI>().Message;
        Assert.True(message.activeSelf);
        Assert.Equal("Walk on stone!", message.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(first.transform.Find("Tutorial").gameObject.activeSelf);
        Assert.Equal("RollingStone", first.GetComponentInChildren<Animator>().PlayedState(0));
        // During the tutorial the player cannot walk and stays at x 0.
        Game.Keys("RightArrow 10");
        Assert.Equal(0f, p.transform.position.x);
        Assert.Equal(5f, first.GetComponent<Rigidbody2D>().velocity.x);

        // The first stone, from x 4, is destroyed by the destroyer at x 16 within 180 frames while
        // Talking holds the player. 20 frames later the next stone comes without its tutorial, and
        // the player is free.
        Game.Keys("wait 180");
        Assert.False(first);
        Assert.True(p.Talking);
        Game.Keys("wait 20");
        GameObject second = GameObject.Find("RollingStone(Clone)");
        Assert.True(second);
        Assert.False(second.transform.Find("Tutorial").gameObject.activeSelf);
        Assert.False(message.activeSelf);
        Assert.False(p.Talking);

        Transform top2 = second.transform.Find("Sensor");
        p.transform.position = top2.position - new Vector3(1, 0, 0); // lands on it from a jump
        float x = p.transform.position.x;
        // Although LeftArrow is held, he becomes a child of the sensor, rides that stone as RS,
        // and is carried more than 1 unit to the right.
        Game.Keys("LeftArrow 10");
        Assert.Same(top2, p.transform.parent);
        Assert.True(p.InRollingStone);
        Assert.Same(second.GetComponent<RollingStone>(), p.RS);
        Assert.True(p.transform.position.x > x + 1);
        Assert.Empty(Engine.Errors);
    }

    // ---- a rock only the axe breaks; props any hit breaks ----

    [Fact]
    public void SwordBreaksThePotButOnlyTheAxeBreaksTheRock()
    {
        Player p = Level();
        BreakableRock rock = null;
        GameObject pot = null;
        Engine.Build(() =>
        {
            // These are registered by name so the breaking code can instantiate the burst and a
            // coin.
            foreach (string name in new[] { "burst", "BronzeCoin", "SilverCoin", "GoldCoin" }) Engine.Register(name, Prefab(name));
            GameObject go = Put("Rock", 0.6f, 0);
            Box(go, 1, 2, false);
            rock = Add<BreakableRock>(go);
            rock.BreakSounds = Clips(3);
            rock.Burst = Prefab("RockBurst");
            rock.CollidersToDisable = new BoxCollider2D[0];
            pot = Put("Pot", -0.6f, 0);
            Box(pot);
            Add<ObjectToDestroy>(pot).SoundDestroy = Clips(2);
        });
        // The sword hit destroys the pot at x -0.6 and spawns a burst and one kind of coin, while
        // the rock at 0.6 survives.
        Game.Keys("wait 2", "A", "wait 20");
        Assert.False(pot);
        Assert.True(GameObject.Find("burst(Clone)"));
        Assert.True(GameObject.Find("BronzeCoin(Clone)") || GameObject.Find("SilverCoin(Clone)") || GameObject.Find("GoldCoin(Clone)"));
        Assert.True(rock);

        // With weapon 1 set in the slot, Q gives AttackID 1, and the next attack breaks the rock
        // and spawns RockBurst.
        GameObject.Find("Canvas").GetComponent<SaveLoad>().TempWeapon = 1;
        Game.Keys("Q", "A", "wait 20");
        Assert.Equal(1, p.AttackID);
        Assert.False(rock);
        Assert.True(GameObject.Find("RockBurst(Clone)"));
        Assert.Empty(Engine.Errors);
    }

}
