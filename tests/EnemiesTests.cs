/*
 * Runs xunit scenarios in which the player fights each enemy kind, built in code in the shape of
 * its prefab. The static Enemies helper loads Level_A_001 and supplies the health bar and loot
 * assets. It then builds enemy roots with their child objects, wires the scripts' public fields by
 * name, and adds patrol walls and a name-based object counter. Each fact calls Level, usually
 * through Armed, before building enemies. It then drives play with Game.Keys scripts and single
 * Engine.Frame steps. The Hit, Freeze and Dies helpers check the shared states of being struck,
 * frozen and killed.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Enemies as their prefabs would be, in Level_A_001 as the example sets it up (shared with EnemiesMoreTests).</summary>
public static class Enemies
{
    /// <summary>Level_A_001 plus what every enemy looks up: the "BarEnemy" health bar and the loot and burst prefabs
    /// in Resources. Returns the player.</summary>
    public static Player Level()
    {
        // The level is started first; everything created in the Build callback below is then added
        // to it.
        Game.Start("Level_A_001");
        Engine.Build(() =>
        {
            // The bar's LifeEnemy gets the child "Bar" as its Bar; tests read that child's
            // localScale.x as the remaining life fraction, e.g. 2/3 after one sword hit on a
            // three-life lizard.
            GameObject bar = Scenes.Obj("BarEnemy");
            Scenes.Add<LifeEnemy>(bar).Bar = Scenes.Obj("Bar", bar);
            // Only names that Resources.Load cannot find are registered, so a real asset is kept.
            // Each one made here carries a Rigidbody2D, which the loot test reads for the coin's
            // velocity.
            foreach (string loot in new[] { "GoldCoin", "LifeOrb", "ManaOrb", "GoldenOrb", "BurstEnemyFire", "BurstAcidBall" })
                if (!Resources.Load(loot)) Engine.Register(loot, Asset(loot, typeof(Rigidbody2D)));
        });
        return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    /// <summary>A prefab asset with the given components (blank art).</summary>
    public static GameObject Asset(string name, params System.Type[] components)
    {
        // The object is made in the scene and given each listed component in order; with no types,
        // as for "Burst", it is a bare object handed to Engine.Asset.
        GameObject go = Scenes.Obj(name);
        foreach (System.Type t in components) go.AddComponent(t);
        return Engine.Asset(go);
    }

    /// <summary>An enemy at (x, 0) as its prefab would be: the root (Rigidbody2D, a presence trigger reaching
    /// `range` to each side, a solid PolygonCollider2D, AudioSource, LootSpawn, script T); child 0 "Sprites"
    /// (flipped to face) with the animated "Sprite" (Animator, SpriteRenderer) and its child "Body" (tag EnemyAttack,
    /// trigger, body script B), and "Sprites/ColliderAttack" (tag EnemyAttack, reaching 2 ahead); "LifePoint";
    /// "FloorCheck" and "FloorCheck2" 1.2 to the left and right. T's inspector fields are wired by name
    /// (Anim, Body, ColliderAttack, ColliderBody, Burst, FloorCheck(2), WallCheck(2), SoundDeath, SoundHit);
    /// B's field of type T gets T.</summary>
    public static T Enemy<T, B>(float x, float range = 3) where T : MonoBehaviour where B : MonoBehaviour
    {
        // Stays null until the Build callback has run, and is returned only after it.
        T script = null;
        Engine.Build(() =>
        {
            GameObject root = Scenes.Obj(typeof(T).Name);
            Rigidbody2D rb = Scenes.Add<Rigidbody2D>(root);
            BoxCollider2D presence = Scenes.Add<BoxCollider2D>(root);
            presence.isTrigger = true;
            // Width is 2 * range around the root, so the default 3 spans x-3 to x+3; range 0 gives
            // a zero-width box, as the stationary blue orc test uses.
            presence.size = new Vector2(2 * range, 2);
            Scenes.Add<PolygonCollider2D>(root);
            Scenes.Add<AudioSource>(root);
            Scenes.Add<LootSpawn>(root);
            GameObject sprites = Scenes.Obj("Sprites", root);
            GameObject sprite = Scenes.Obj("Sprite", sprites);
            Scenes.Add<SpriteRenderer>(sprite);
            // Body starts tagged EnemyAttack; Freeze expects it "Untagged" while frozen, and the
            // ice test expects the tag back after the thaw.
            GameObject body = Scenes.Obj("Body", sprite, "EnemyAttack");
            Scenes.Add<BoxCollider2D>(body).isTrigger = true;
            GameObject attack = Scenes.Obj("ColliderAttack", sprites, "EnemyAttack");
            // With width 2 centred at local x -1, the box covers local x from -2 to 0 under the
            // unflipped Sprites.
            attack.transform.localPosition = new Vector3(-1, 0, 0);
            Scenes.Add<BoxCollider2D>(attack).size = new Vector2(2, 1);
            attack.GetComponent<BoxCollider2D>().isTrigger = true;
            // The bar follows this point: a lizard at x 0.95 puts the bar at (0.95, 1.5, 0).
            Scenes.Obj("LifePoint", root).transform.localPosition = new Vector3(0, 1.5f, 0);
            // These two transforms also fill WallCheck and WallCheck2 in the field map, so floor
            // and wall checks share positions 1.2 to each side.
            Transform left = Scenes.Obj("FloorCheck", root).transform, right = Scenes.Obj("FloorCheck2", root).transform;
            left.localPosition = new Vector3(-1.2f, 0, 0);
            right.localPosition = new Vector3(1.2f, 0, 0);
            // Burst is made as a prefab asset first and only then given the Burst script.
            GameObject burst = Asset("Burst");
            Scenes.Add<Burst>(burst);
            // Building this map adds the Animator to Sprite, next to its SpriteRenderer; Freeze
            // later finds both through GetComponentInChildren<Animator>.
            Dictionary<string, object> fields = new Dictionary<string, object>
            {
                { "Anim", Scenes.Add<Animator>(sprite) }, { "Body", rb }, { "ColliderAttack", attack }, { "Burst", burst },
                { "ColliderBody", body.GetComponent<BoxCollider2D>() }, { "FloorCheck", left }, { "FloorCheck2", right },
                { "WallCheck", left }, { "WallCheck2", right }, { "SoundDeath", new AudioClip() }, { "SoundHit", Scenes.Clips(6) },
            };
            // T is added only after every child exists, so all the values in the map are ready to
            // assign.
            script = Scenes.Add<T>(root);
            // GetFields with no flags returns public fields only. A field gets a value only when
            // its name is a key and its type accepts the value. A ColliderAttack field typed as a
            // component, for example, would be left as T has it.
            foreach (FieldInfo f in typeof(T).GetFields())
                if (fields.ContainsKey(f.Name) && f.FieldType.IsInstanceOfType(fields[f.Name])) f.SetValue(script, fields[f.Name]);
            // B goes on Body; only fields whose type is exactly T receive the script, so one typed
            // as a base class stays unset.
            B hurt = Scenes.Add<B>(body);
            foreach (FieldInfo f in typeof(B).GetFields()) if (f.FieldType == typeof(T)) f.SetValue(hurt, script);
            // The root is moved last, so every child keeps the local offset set above while the
            // whole enemy sits at (x, 0).
            root.transform.position = new Vector3(x, 0, 0);
        });
        return script;
    }

    /// <summary>An invisible patrol limit (layer EnemyWall) at (x, 0).</summary>
    public static GameObject Wall(float x)
    {
        GameObject wall = Scenes.Obj("EnemyWall", null, null, 12);
        // The collider keeps its default size and is not a trigger.
        Scenes.Add<BoxCollider2D>(wall);
        wall.transform.position = new Vector3(x, 0, 0);
        return wall;
    }

    /// <summary>How many active objects have this name (clones are named "X(Clone)").</summary>
    public static int Count(string name)
    {
        List<GameObject> found = new List<GameObject>();
        // GameObject.Find returns one active object at a time, so each match is renamed "?" to
        // hide it from the next call. The loop ends when Find returns nothing; two coin clones
        // give a count of 2.
        for (GameObject go = GameObject.Find(name); go; go = GameObject.Find(name)) { found.Add(go); go.name = "?"; }
        // The names are restored, so later Finds and counts see the objects again.
        foreach (GameObject go in found) go.name = name;
        return found.Count;
    }
}

public class EnemiesTests
{
    /// <summary>
    /// Level plus two player settings; every fight test starts here, while the loot test uses Level
    /// alone.
    /// </summary>
    static Player Armed()
    {
        Player p = Enemies.Level();
        p.MUI.SL.TempSpell = 1;
        p.ManaIndex = 3;
        return p;
    }

    /// <summary>The player steps up to the enemy's "Body" (his sword reaches it, his body does not touch it),
    /// swings ("A") or casts ("S"), and the hit lands.</summary>
    static void Hit(Player p, Component enemy, string key)
    {
        // The player is placed 0.95 to the left of Body's world position, whichever way the enemy
        // faces, and the key is followed by a short wait.
        p.transform.position = enemy.transform.Find("Sprites/Sprite/Body").position - new Vector3(0.95f, 0, 0);
        Game.Keys(key, "wait 3");
    }

    /// <summary>The player casts the ice spell on the enemy: it stands frozen, blue, and its body does not hurt.</summary>
    static void Freeze(Player p, MonoBehaviour enemy)
    {
        // The spell is set to 1 only for this cast and reset to 0, so later "S" casts in the same
        // test use spell 0.
        p.SpellID = 1;
        Hit(p, enemy, "S");
        p.SpellID = 0;
        Animator anim = enemy.GetComponentInChildren<Animator>();
        // Four frozen signs: a stopped animation, the blue tint, an untagged body and no
        // horizontal velocity.
        Assert.Equal(0, anim.speed);
        Assert.Equal(new Color(0, 0.72f, 1, 1), anim.GetComponent<SpriteRenderer>().material.color);
        Assert.Equal("Untagged", anim.transform.Find("Body").tag);
        Assert.Equal(0, enemy.GetComponent<Rigidbody2D>().velocity.x);
    }

    /// <summary>The enemy just took its last hit: it bursts, drops one coin, counts the kill and is gone 0.25 s later.</summary>
    static void Dies(Player p, MonoBehaviour enemy)
    {
        // Since the kill count must be exactly 1, every caller has killed just this one enemy.
        Game.Keys("wait 1");
        Assert.True(GameObject.Find("Burst(Clone)"));
        Assert.Equal(1, Enemies.Count("GoldCoin(Clone)"));
        Assert.Equal(1, p.MUI.NKilledMonster);
        // After the longer wait the enemy must be destroyed; Assert.False relies on Unity's false
        // test for destroyed objects.
        Game.Keys("wait 15");
        Assert.False(enemy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SwordFireballAndAxeLowerAnEnemysLifeItsBarFollowsAndAtNoLifeItBurstsDropsACoinAndCountsTheKill()
    {
        Player p = Armed();
        Lizard li = Enemies.Enemy<Lizard, LizardBody>(0.95f);
        // Stoped keeps the lizard in place, so each hit lands where the player stands.
        li.Stoped = true;
        LizardBody body = li.GetComponentInChildren<LizardBody>();
        Transform bar = GameObject.Find("BarEnemy").transform;
        ManagerUI ui = p.MUI;
        Game.Keys("A", "wait 5");
        // One sword hit takes Life from 3 to 2, which is why the bar scale is 2/3.
        Assert.Equal(2, body.Life);
        Assert.Equal(new Vector3(0.95f, 1.5f, 0), bar.position);
        Assert.Equal(2f / 3, bar.Find("Bar").localScale.x, 3);
        // Enemy and player move together, and one frame shows the bar tracking LifePoint to x
        // 2.95.
        li.transform.position += new Vector3(2, 0, 0);
        p.transform.position += new Vector3(2, 0, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(2.95f, 1.5f, 0), bar.position);

        // The cast takes Life to 1 and bar 1/3; by then the fireball clone is gone and a burst is
        // present.
        Game.Keys("S", "wait 2");
        Assert.Equal(1, body.Life);
        Assert.False(GameObject.Find("FireBall(Clone)"));
        Assert.True(GameObject.Find("Burst(Clone)"));
        Assert.Equal(1f / 3, bar.Find("Bar").localScale.x, 3);

        p.MUI.SL.TempWeapon = 1;
        // The axe hit takes Life from 1 to -1, and the bar clamps to 0 rather than going negative.
        Game.Keys("wait 15", "Q", "A", "wait 10");
        Assert.Equal(-1, body.Life);
        Assert.Equal(0, bar.Find("Bar").localScale.x);
        Assert.Equal(1, Enemies.Count("GoldCoin(Clone)"));
        Assert.Equal(1, ui.NKilledMonster);
        // The bar is parked off-screen at (1000, 1000) once life runs out.
        Assert.Equal(new Vector3(1000, 1000, 0), bar.position);
        Game.Keys("wait 15");
        Assert.False(li);
        // Coin and kill counts stay at 1 after the enemy is destroyed, so the death pays out only
        // once; the burst outlives the enemy by one more wait.
        Assert.Equal(1, Enemies.Count("GoldCoin(Clone)"));
        Assert.Equal(1, ui.NKilledMonster);
        Assert.True(GameObject.Find("Burst(Clone)"));
        Game.Keys("wait 15");
        Assert.False(GameObject.Find("Burst(Clone)"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HugeWarriorFacesThePlayerShieldsUntilHeLingersThenStrikesAndFallsToFourHitsWhileAttacking()
    {
        Player p = Armed();
        HugeWarrior hw = Enemies.Enemy<HugeWarrior, BodyHuge>(1.5f);
        BodyHuge body = hw.GetComponentInChildren<BodyHuge>();
        // With the player to the right at x 3, the next frame flips the root to scale -1.
        p.transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        Assert.Equal(-1, hw.transform.localScale.x);
        // The first swing only turns him (scale back to 1) and leaves Life at 4.
        Hit(p, hw, "A");
        Assert.Equal(1, hw.transform.localScale.x);
        Assert.Equal(4, body.Life);
        Game.Keys("wait 35");
        // After the wait the swing lands (Life 3), while his own strike in the meantime takes the
        // player to 3 and then 2.
        Hit(p, hw, "A");
        Assert.Equal(3, body.Life);
        Assert.Equal(3, p.Life);
        Game.Keys("wait 35");
        Assert.Equal(2, p.Life);
        Freeze(p, hw);
        Hit(p, hw, "A");
        Game.Keys("wait 12");
        Hit(p, hw, "S");
        Game.Keys("wait 12");
        Hit(p, hw, "A");
        Assert.Equal(0, body.Life);
        Dies(p, hw);
    }

    [Fact]
    public void HugeWarriorFrozenMidStrikeHurtsNoMore()
    {
        Player p = Armed();
        HugeWarrior hw = Enemies.Enemy<HugeWarrior, BodyHuge>(1.5f);
        p.transform.position = new Vector3(0.55f, 0, 0);
        Game.Keys("wait 1");
        // At most 100 frames until the attack collider switches on, so the loop cannot spin
        // forever.
        for (int i = 0; i < 100 && !hw.ColliderAttack.activeSelf; i++) Engine.Frame();
        Freeze(p, hw);
        // Freezing mid-strike also switches the attack collider off.
        Assert.False(hw.ColliderAttack.activeSelf);
    }

    [Fact]
    public void LootIsACoinAndOnALowRollAManaOrbButNoLifeOrbInTheFirstLevelsAndTheDropUpgradeHalvesTheRoll()
    {
        Player p = Enemies.Level();
        LootSpawn loot = Enemies.Enemy<Lizard, LizardBody>(5).GetComponent<LootSpawn>();
        Engine.Frame();
        Random.InitState(59); // orb roll below 0.01: a life orb, withheld in Level_A_001
        loot.Spawn();
        Vector2 v = GameObject.Find("GoldCoin(Clone)").GetComponent<Rigidbody2D>().velocity;
        Assert.True(v.x > 0 && v.y > 1); // the coin flies off at a random speed, here to the right
        Random.InitState(35); // orb roll 0.03 or more: no orb
        loot.Spawn();
        Assert.Equal(2, Enemies.Count("GoldCoin(Clone)"));
        Assert.Equal(0, Enemies.Count("LifeOrb(Clone)") + Enemies.Count("ManaOrb(Clone)"));
        p.MUI.SL.TempItemDrop = 1; // the drop upgrade rolls again in [0, 0.5): here a mana orb's roll
        Random.InitState(35);
        loot.Spawn();
        // Reset before the last spawn, so the seed 49 roll is a single plain roll.
        p.MUI.SL.TempItemDrop = 0;
        Random.InitState(49); // first roll between 0.01 and 0.02: a mana orb
        loot.Spawn();
        // One mana orb comes from the upgraded roll and one from seed 49.
        Assert.Equal(2, Enemies.Count("ManaOrb(Clone)"));
        // Each of the four Spawn calls counts a kill, with no enemy dying.
        Assert.Equal(4, p.MUI.NKilledMonster);
    }

    [Fact]
    public void IceSpellFreezesAnEnemyForThePlayersFreezeTimeThenItWalksAgain()
    {
        Player p = Armed();
        SpearMonster sm = Enemies.Enemy<SpearMonster, BodySpearMonster>(5);
        Game.Keys("wait 5");
        Freeze(p, sm);
        float x = sm.transform.position.x;
        // Still in place after 90, moving again by 140: the freeze ends between the two checks.
        Game.Keys("wait 90");
        Assert.Equal(x, sm.transform.position.x);
        Game.Keys("wait 50");
        Assert.NotEqual(x, sm.transform.position.x);
        Game.Keys("wait 20");
        Assert.Equal(1, sm.GetComponentInChildren<Animator>().speed);
        Assert.Equal("EnemyAttack", sm.transform.Find("Sprites/Sprite/Body").tag);
        Assert.Equal(3, sm.Body.velocity.x);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SpearMonsterPatrolsToAWallStepsBackAndLungesWithItsSpearAndDiesToTwoHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-30, 0, 0);
        // The wall at x 7 sits two units right of the monster, so it walks right at 3 and turns
        // back at -3.
        Enemies.Wall(7);
        SpearMonster sm = Enemies.Enemy<SpearMonster, BodySpearMonster>(5);
        Game.Keys("wait 2");
        Assert.Equal(3, sm.Body.velocity.x);
        Game.Keys("wait 10");
        Assert.Equal(-3, sm.Body.velocity.x);
        Game.Keys("wait 95");
        // Placed 2.5 to its left, the player sets off the lunge: first 10 to the right, then -15
        // with the spear collider on.
        p.transform.position = sm.transform.position - new Vector3(2.5f, 0, 0);
        Game.Keys("wait 7");
        Assert.Equal(10, sm.Body.velocity.x);
        Game.Keys("wait 35");
        Assert.Equal(-15, sm.Body.velocity.x);
        Assert.True(sm.ColliderAttack.activeSelf);
        Game.Keys("wait 10");
        Assert.Equal(2, p.Life);
        Game.Keys("wait 20");
        Assert.Equal(-3, sm.Body.velocity.x);
        Freeze(p, sm);
        Hit(p, sm, "A");
        // Frozen, one sword hit leaves Life 1, and the cast that follows kills it.
        Assert.Equal(1, sm.GetComponentInChildren<BodySpearMonster>().Life);
        Game.Keys("wait 12");
        Hit(p, sm, "S");
        Dies(p, sm);
    }

    [Fact]
    public void LizardPatrolsStopsToFaceAndBiteThePlayerAndAtLevelTwoTakesFourHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-30, 0, 0);
        Enemies.Wall(7);
        Lizard li = Enemies.Enemy<Lizard, LizardBody>(5);
        // Level 2 gives four life, which is why one hit leaves the bar at 0.75.
        li.Lv = 2;
        Game.Keys("wait 2");
        Assert.Equal(3, li.Body.velocity.x);
        Game.Keys("wait 10");
        Assert.Equal(-3, li.Body.velocity.x);
        // With the player 1.8 to the right, the lizard stops and its Sprites child flips to -1 to
        // face him.
        p.transform.position = li.transform.position + new Vector3(1.8f, 0, 0);
        Game.Keys("wait 5");
        Assert.Equal(0, li.Body.velocity.x);
        Assert.Equal(-1, li.transform.GetChild(0).localScale.x);
        Game.Keys("wait 35");
        Assert.True(li.ColliderAttack.activeSelf);
        Assert.Equal(2, p.Life);
        Hit(p, li, "A");
        Assert.Equal(0.75f, GameObject.Find("BarEnemy/Bar").transform.localScale.x);
        Freeze(p, li);
        Hit(p, li, "A");
        Game.Keys("wait 12");
        Hit(p, li, "S");
        Game.Keys("wait 12");
        Hit(p, li, "A");
        Dies(p, li);
    }

    [Fact]
    public void LizardFrozenMidBiteWalksAgainAfterItThaws()
    {
        Player p = Armed();
        Lizard li = Enemies.Enemy<Lizard, LizardBody>(0);
        Game.Keys("wait 2");
        Freeze(p, li);
        // The player is moved far away, so after the thaw the lizard patrols at speed 3 instead of
        // biting.
        p.transform.position = new Vector3(-30, 0, 0);
        Game.Keys("wait 250");
        Assert.Equal(3, System.Math.Abs(li.Body.velocity.x));
    }

    [Fact]
    public void BoarWalksWindsUpThenChargesThroughThePlayerTurningAtAWallAndDiesToTwoHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-30, 0, 0);
        Enemies.Wall(14);
        Boar bo = Enemies.Enemy<Boar, BoarBody>(0);
        Game.Keys("wait 2");
        Assert.Equal(3, bo.Body.velocity.x);
        // With the player 2.5 ahead, the boar halts, winds up, then charges at 8 through him
        // (player Life 2). It reverses at -8 after the wall at x 14 and slows back to a walk of -3
        // once the player is gone.
        p.transform.position = bo.transform.position + new Vector3(2.5f, 0, 0);
        Game.Keys("wait 15");
        Assert.Equal(0, bo.Body.velocity.x);
        Game.Keys("wait 20");
        Assert.Equal(8, bo.Body.velocity.x);
        Game.Keys("wait 10");
        Assert.Equal(2, p.Life);
        Game.Keys("wait 70");
        Assert.Equal(-8, bo.Body.velocity.x);
        p.transform.position = new Vector3(30, 0, 0);
        Game.Keys("wait 50");
        Assert.Equal(-3, bo.Body.velocity.x);
        Freeze(p, bo);
        Hit(p, bo, "A");
        Game.Keys("wait 12");
        Hit(p, bo, "S");
        Dies(p, bo);
    }

    [Fact]
    public void StrongMonsterTurnsAtAWallThenJumpsAtThePlayerAndSlamsWhereItLandsAndDiesToThreeHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-30, 0, 0);
        Enemies.Wall(7);
        StrongMonster sm = Enemies.Enemy<StrongMonster, BodyStrongMonster>(5);
        // New FloorCheck transforms are built under the root, replacing the ones shared with
        // WallCheck, and are placed 2 below at ±0.5.
        Engine.Build(() =>
        {
            sm.FloorCheck = Scenes.Obj("FloorCheck", sm.gameObject).transform;
            sm.FloorCheck2 = Scenes.Obj("FloorCheck2", sm.gameObject).transform;
        });
        sm.FloorCheck.localPosition = new Vector3(-0.5f, -2, 0);
        sm.FloorCheck2.localPosition = new Vector3(0.5f, -2, 0);
        Game.Keys("wait 2");
        Assert.Equal(3, sm.Body.velocity.x);
        Game.Keys("wait 60");
        Assert.Equal(-3, sm.Body.velocity.x);
        p.transform.position = sm.transform.position - new Vector3(3, 0, 0);
        Game.Keys("wait 20");
        Assert.Equal(0, sm.Body.velocity.x);
        Game.Keys("wait 10");
        // The jump's launch velocity toward the player at the left; the solid collider stays off
        // while airborne.
        Assert.Equal(new Vector2(-14, 35), sm.Body.velocity);
        Assert.False(sm.GetComponent<PolygonCollider2D>().enabled);
        Game.Keys("wait 25");
        // The landing is forced by moving the monster one unit right of the player and zeroing its
        // velocity; three waits later the collider is back on and the slam hurts the player.
        sm.transform.position = p.transform.position + new Vector3(1, 0, 0);
        sm.Body.velocity = new Vector2(0, 0);
        Game.Keys("wait 3");
        Assert.True(sm.GetComponent<PolygonCollider2D>().enabled);
        Assert.True(sm.ColliderAttack.activeSelf);
        Assert.Equal(2, p.Life);
        Game.Keys("wait 100");
        Assert.False(sm.ColliderAttack.activeSelf);
        Assert.Equal(-3, sm.Body.velocity.x);
        Freeze(p, sm);
        Hit(p, sm, "A");
        Game.Keys("wait 12");
        Hit(p, sm, "A");
        Game.Keys("wait 12");
        Hit(p, sm, "S");
        Dies(p, sm);
    }

    [Fact]
    public void BlueOrcStartsFacingThePlayerPatrolsAndStrikesWhenHeComesAndDiesToTwoHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-10, 0, 0);
        Enemies.Wall(-2);
        BlueOrc bo = Enemies.Enemy<BlueOrc, BlueOrcBody>(0);
        Game.Keys("wait 2");
        // It starts with Sprites at scale 1, moving left at -3 toward the player, then turns at
        // the wall at x -2 to walk right.
        Assert.Equal(1, bo.transform.GetChild(0).localScale.x);
        Assert.Equal(-3, bo.Body.velocity.x);
        Game.Keys("wait 10");
        Assert.Equal(3, bo.Body.velocity.x);
        p.transform.position = bo.transform.position + new Vector3(1.8f, 0, 0);
        Game.Keys("wait 5");
        Assert.Equal(0, bo.Body.velocity.x);
        Assert.Equal(-1, bo.transform.GetChild(0).localScale.x);
        Game.Keys("wait 25");
        Assert.True(bo.ColliderAttack.activeSelf);
        Assert.Equal(2, p.Life);
        Hit(p, bo, "A");
        Freeze(p, bo);
        Game.Keys("wait 12");
        Hit(p, bo, "S");
        Dies(p, bo);
    }

    [Fact]
    public void StationaryBlueOrcFrozenFromAfarStaysPutAfterItThaws()
    {
        Player p = Armed();
        // Range 0 and Stoped: the orc cannot sense the player and never walks, so after the thaw
        // its velocity must still be 0.
        BlueOrc bo = Enemies.Enemy<BlueOrc, BlueOrcBody>(0, 0);
        bo.Stoped = true;
        p.transform.position = new Vector3(-3, 0, 0);
        p.SpellID = 1;
        Game.Keys("S", "wait 3");
        Assert.Equal(0, bo.Anim.speed);
        Game.Keys("wait 160");
        Assert.Equal(1, bo.Anim.speed);
        Assert.Equal(0, bo.Body.velocity.x);
    }

    [Fact]
    public void AirMonsterClimbsOutOfTheGroundFliesAndDivesOnThePlayerAndDiesToTwoHits()
    {
        Player p = Armed();
        p.transform.position = new Vector3(-30, 0, 0);
        GroundChecker gc = null;
        Engine.Build(() => gc = Scenes.Add<GroundChecker>(Scenes.Obj("GroundChecker")));
        AirMonster am = Enemies.Enemy<AirMonster, BodyAirMonster>(5);
        // The checker sits on Sprites, with its own child "GroundChecker" 3.5 below.
        gc.transform.parent = am.transform.Find("Sprites");
        gc.transform.localPosition = new Vector3(0, 0, 0);
        Scenes.Obj("GroundChecker", gc.gameObject).transform.localPosition = new Vector3(0, -3.5f, 0);
        // The root's only BoxCollider2D is the presence trigger, widened to 12 by 8 for the flying
        // monster.
        am.GetComponent<BoxCollider2D>().size = new Vector2(12, 8);
        am.transform.position = new Vector3(5, 1, 0);
        Game.Keys("wait 3");
        // Starting at y 1, it has risen to y 3 and cleared the ground after three waits.
        Assert.Equal(3, am.transform.position.y);
        Assert.False(gc.InGround);
        Assert.Equal(1, am.Body.velocity.x, 3);
        Game.Keys("wait 80");
        // The player goes 5 left and 3 below it. The monster first rises at (0, 2), then dives at
        // -5 to hurt him, and finally flies on at (-1, 0).
        p.transform.position = am.transform.position - new Vector3(5, 3, 0);
        Game.Keys("wait 5");
        Assert.Equal(new Vector2(0, 2), am.Body.velocity);
        Game.Keys("wait 50");
        Assert.Equal(-5, am.Body.velocity.x);
        Game.Keys("wait 15");
        Assert.Equal(2, p.Life);
        Game.Keys("wait 60");
        Assert.Equal(new Vector2(-1, 0), am.Body.velocity);
        Hit(p, am, "A");
        Freeze(p, am);
        Game.Keys("wait 12");
        Hit(p, am, "S");
        Dies(p, am);
    }
}
