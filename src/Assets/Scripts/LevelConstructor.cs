/*
 * Turns an imported level hierarchy into playable scenery once, when the scene starts. Start loads
 * shared prefabs and textures from Resources. It then runs zero or more of three near-identical
 * construction routines, chosen by substrings of the active scene's name, and finally spawns a
 * LevelPrefabCreator pointed at this object. Each routine does the same work: it tags and layers
 * the collision children, sets up animated water-surface tiles, and swaps flame markers for
 * spawned flame prefabs through PlaceFlames. It then deletes leftover children and removes this
 * component. The routines share the loop counter i and the Flames array with PlaceFlames, and they
 * depend on Start having loaded the prefabs first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelConstructor : MonoBehaviour {
    /// <summary>
    /// Loop counter shared by PlaceFlames and the three construction routines. Each loop resets it,
    /// so PlaceFlames must only be called after the caller's own loop has finished, as it is here.
    /// Otherwise the outer loop would resume from Flames.Length.
    /// </summary>
    private int i;
    /// <summary>
    /// Copy of the Flames child's children, taken before PlaceFlames runs, so flames spawned under
    /// the same parent are not revisited. It stays null in levels with no Flames child, and
    /// PlaceFlames throws if called then.
    /// </summary>
    private Transform[] Flames;
    /// <summary>
    /// Filled with the WaterTop children during construction and only read inside that same loop.
    /// </summary>
    private Transform[] Waters;
    private GameObject FlamePrefab;
    private GameObject GreenFlamePrefab;
    private GameObject WaterCommonPrefab;
    private GameObject WaterSurfacePrefab;
    private GameObject WaterSurfaceLeftPrefab;
    private GameObject WaterSurfaceRightPrefab;
    private GameObject WaterPrefab;
    private Material WaterMaterial;
    /// <summary>
    /// Source of the shared quad mesh given to every water-surface tile. Start must load it before
    /// any construction routine runs, or the mesh assignment throws.
    /// </summary>
    private GameObject FBXQuad;
    /// <summary>
    /// Counts checkpoint flames spawned by this component, starting from zero. Only the one that
    /// brings the count to exactly 2 is flagged Second; the first and any third or later checkpoint
    /// are not.
    /// </summary>
    private int NCheckPoint;

	// Use this for initialization
	void Start () {
        // Resources.Load returns null when no asset exists at the path, and the as cast also
        // yields null on a type mismatch. A missing or renamed asset therefore shows up later, as
        // a NullReferenceException in the routine that uses it, rather than here.
        FBXQuad = Resources.Load("FBXQuad") as GameObject;
        WaterMaterial = Resources.Load("WaterSurfaceMAT") as Material;
        FlamePrefab = Resources.Load("Flame") as GameObject;
        GreenFlamePrefab = Resources.Load("GreenFlame") as GameObject;
        WaterSurfacePrefab = Resources.Load("WaterSurface") as GameObject;
        WaterSurfaceLeftPrefab = Resources.Load("WaterSurfaceLeft") as GameObject;
        WaterSurfaceRightPrefab = Resources.Load("WaterSurfaceRight") as GameObject;
        WaterCommonPrefab = Resources.Load("Water") as GameObject;
        print("Fprefab:" + FlamePrefab);
        GameObject Version = GameObject.Find("VersionManager");
        // The three scene checks are independent ifs using substring matching. A name like
        // Level_B2 runs ConstructB, a name matching none runs no routine, and a name containing
        // two patterns would run two routines in a row.
        if (SceneManager.GetActiveScene().name.Contains("Level_A") || SceneManager.GetActiveScene().name.Contains("BossA") || SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            // Construct ends by destroying this component, but Unity defers Destroy until after
            // the current frame's update. Start therefore still continues to the next checks and
            // to the creator spawn below.
            Construct();
        }
        if(SceneManager.GetActiveScene().name.Contains("Level_B") || SceneManager.GetActiveScene().name.Contains("BossB"))
        {
            ConstructB();
        }
        if(SceneManager.GetActiveScene().name.Contains("Level_C") || SceneManager.GetActiveScene().name.Contains("BossC"))
        {
            ConstructC();
        }
        // Spawned at this object's position and rotation after construction and given this
        // GameObject as its Level, so it receives the already-configured hierarchy. This runs even
        // when no routine matched the scene name.
        GameObject LPC = Instantiate(Resources.Load("LevelPrefabCreator"), transform.position, transform.rotation) as GameObject;
        LPC.GetComponent<LPCreator>().Level = gameObject;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Replaces every flame marker with a spawned prefab. It hides the marker's renderer, then
    /// spawns either a green checkpoint flame (when the marker's name contains CheckPoint) or a
    /// plain flame under the same Flames parent. It requires Flames to be filled and the prefabs to
    /// be loaded.
    /// </summary>
    public void PlaceFlames()
    {
        // Iterates over the copied array's length rather than the live child count, so the clones
        // parented to the same transform inside this loop are never processed.
        for(i = 0;i < Flames.Length; i++)
        {
            print("entrou for, Flames lenght: " + Flames.Length);
            // Only the first renderer found on the marker or its children is hidden; the marker
            // object itself stays in the scene.
            Flames[i].GetComponentInChildren<MeshRenderer>().enabled = false;
            if(Flames[i].gameObject.name.Contains("CheckPoint"))
            {
                 // The marker's local coordinates are passed as a world position, and setting the
                 // parent afterwards keeps that world position. The clone therefore lands at the
                 // marker's local position only when the Flames transform has identity world
                 // position, rotation and scale.
                 var checkPointFlame = GameObject.Instantiate(GreenFlamePrefab, Flames[i].transform.localPosition, Flames[i].transform.localRotation);
                // The green prefab's first child is expected to carry a SpriteRenderer, and it is
                // turned off on every checkpoint flame.
                checkPointFlame.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                checkPointFlame.transform.parent = gameObject.transform.Find("Flames");
                // With an identity Flames transform, a marker at local (10, 5, 2) ends at (11.49,
                // 4.6, 0): x gains 1.49, y loses 0.4 and z is forced to zero. Plain flames get the
                // same shift below.
                checkPointFlame.transform.localPosition = new Vector3(checkPointFlame.transform.localPosition.x +1.49f, checkPointFlame.transform.localPosition.y -0.4f, 0f);
                // The box is a trigger, so it reports overlaps without blocking movement; its size
                // is then set to 2 by 2 in local units.
                checkPointFlame.AddComponent<BoxCollider2D>().isTrigger = true;
                checkPointFlame.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
                checkPointFlame.AddComponent<CheckPoint>();
                // NCheckPoint is never reset, so counting continues across every PlaceFlames call
                // on this component.
                NCheckPoint++;
                if(NCheckPoint == 2)
                {
                    checkPointFlame.GetComponent<CheckPoint>().Second = true;
                }
            }
            else
            {
                // Plain flames use the same world-position-then-parent sequence and the same
                // offset as checkpoint flames, but get no collider or extra component.
                Transform newFlame = GameObject.Instantiate(FlamePrefab, Flames[i].transform.localPosition, Flames[i].localRotation).transform;
                newFlame.parent = gameObject.transform.Find("Flames");
                newFlame.transform.localPosition = new Vector3(newFlame.localPosition.x + 1.49f, newFlame.localPosition.y - 0.4f, 0f);
            }
        }
    }
    /// <summary>
    /// Run by Start for scene names containing Level_A, BossA or Menu. Water, WaterTop, Flames and
    /// the Cave objects are optional. FalsePlatform, Sensor, GroundLayer, EnemyWall, Spikes and the
    /// Ground02 leftovers under Sensor and EnemyWall must exist, because Transform.Find returns
    /// null for a missing path and those calls are unguarded.
    /// </summary>
    public void Construct()
    {
        gameObject.tag = "Scenery";

        // A found Transform converts to true, which gates the whole water block. WaterTop is
        // nested inside it, so surface tiles are only set up in levels that also have a Water
        // child.
        if (gameObject.transform.Find("Water"))
        {
            // Only the first MeshRenderer under Details03 is moved to the Water sorting layer, at
            // order 0.
            gameObject.transform.Find("Water/Details03").GetComponentInChildren<MeshRenderer>().sortingLayerName = "Water";
            gameObject.transform.Find("Water/Details03").GetComponentInChildren<MeshRenderer>().sortingOrder = 0;
            //Water Collider Check
            gameObject.transform.Find("Water/Collision").GetComponentInChildren<PolygonCollider2D>().isTrigger = true;
            // The water collider becomes a trigger tagged Water, so other colliders overlap it
            // instead of being stopped by it, and can recognise it by tag.
            gameObject.transform.Find("Water/Collision").gameObject.tag = "Water";

            if (gameObject.transform.Find("WaterTop"))
            {
                // Each WaterTop child must hold TileObject/tile_obj with a MeshRenderer and a
                // MeshFilter; a child without it throws at the first component access.
                int ChildNumber = transform.Find("WaterTop").transform.childCount;
                Waters = new Transform[ChildNumber];
                for (i = 0; i < ChildNumber;i++)
                {
                    Waters[i] = transform.Find("WaterTop").GetChild(i);
                    Waters[i].transform.Find("TileObject/tile_obj");
                    
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshRenderer>().sortingLayerName = "Water";
                    // A new AnimWaterSurface is added on every pass, then set to 12 frames per
                    // second with a 4-slot texture array that the name checks below fill.
                    Waters[i].transform.Find("TileObject/tile_obj").gameObject.AddComponent<AnimWaterSurface>();
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().FPS = 12;
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites = new Texture[4];
                    
                    // Names are compared exactly, so only children named TopLeft or TopRight get
                    // the edge frames. For example, a child named TopLeft (1) falls through to the
                    // default frames in the third branch.
                    if (Waters[i].gameObject.name == "TopLeft")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/004") as Texture;
                    }
                    if (Waters[i].gameObject.name == "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceRight/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceRight/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceRight/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceRight/004") as Texture;
                    }
                    // This condition is the first two negated, so exactly one of the three frame
                    // sets is loaded per tile. A missing frame asset leaves a null slot in the
                    // array.
                    if (Waters[i].gameObject.name != "TopLeft" && Waters[i].gameObject.name != "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/004") as Texture;
                    }
                    // The tile's mesh is replaced with FBXQuad's shared mesh; if FBXQuad failed to
                    // load in Start, this line throws.
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshFilter>().mesh = FBXQuad.GetComponent<MeshFilter>().sharedMesh;
                    // The 1.6 offset on x and y is half the 3.2 scale, so the tile's pivot moves
                    // by half its scaled size. z is zeroed in both position and scale.
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localPosition = new Vector3(1.6f, 1.6f, 0f);
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localScale = new Vector3(3.2f, 3.2f, 0f);
                }
            }
        }
        
        // Flame markers are copied into the array first and only then handed to PlaceFlames.
        // Because PlaceFlames reuses i, running it after this loop keeps the counter from
        // disturbing the copy.
        if (gameObject.transform.Find("Flames"))
        {
            int ChildNumber = transform.Find("Flames").transform.childCount;
            print("ChildCount " + ChildNumber);
            Flames = new Transform[ChildNumber];
            for (i = 0; i < ChildNumber; i++)
            {
                Flames[i] = transform.Find("Flames").GetChild(i);
            }
            print("LayerDetect FlamesLeng: " + Flames.Length);
            PlaceFlames();


        }

        //False Platform check
        gameObject.transform.Find("FalsePlatform/Collision").tag = "Ground";
        // The false platform gets the Ground tag, the same layer number 8 as
        // GroundLayer/Collision, and a FalsePlataform component. Its sibling Sensor collision
        // becomes a trigger carrying FalsePlatformSensor.
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.layer = 8;
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.AddComponent<FalsePlataform>();
        gameObject.transform.Find("Sensor/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;
        gameObject.transform.Find("Sensor/Collision").gameObject.AddComponent<FalsePlatformSensor>();

        //Collider Check
        gameObject.transform.Find("GroundLayer/Collision").tag = "Ground";
        gameObject.transform.Find("GroundLayer/Collision").gameObject.layer = 8;
        // The physics material is loaded from Resources on each call and assigned as a shared
        // material; a missing asset sets it to null.
        gameObject.transform.Find("GroundLayer/Collision").GetComponent<PolygonCollider2D>().sharedMaterial = Resources.Load("SimpleMaterial") as PhysicsMaterial2D;

        //Enemy Wall Check
        gameObject.transform.Find("EnemyWall/Collision").gameObject.layer = 12;
        // Enemy walls are moved to layer 12 and made triggers, so they detect overlaps without
        // physically blocking.
        gameObject.transform.Find("EnemyWall/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;

        //Spike Check
        gameObject.transform.Find("Spikes/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;
        // Spikes become a trigger tagged EnemyAttack on layer 11.
        gameObject.transform.Find("Spikes/Collision").tag = "EnemyAttack";
        gameObject.transform.Find("Spikes/Collision").gameObject.layer = 11;

        //Remove Rest
        Destroy(gameObject.transform.Find("Sensor/Ground02").gameObject);
        // The Ground02 leftovers under Sensor and EnemyWall are deleted unconditionally, so both
        // must exist. The Cave objects below are removed only if present.
        Destroy(gameObject.transform.Find("EnemyWall/Ground02").gameObject);

        if (gameObject.transform.Find("EnemyWall/Cave"))
        {
            Destroy(gameObject.transform.Find("EnemyWall/Cave").gameObject);
        }
        if (gameObject.transform.Find("Sensor/Cave"))
        {
            Destroy(gameObject.transform.Find("Sensor/Cave").gameObject);
        }

        // Removing this component makes construction one-shot: the reconfigured hierarchy stays,
        // while this script is gone once Unity processes the deferred Destroy.
        Destroy(gameObject.GetComponent<LevelConstructor>());
    }
    /// <summary>
    /// Run by Start for Level_B and BossB scene names, and follows Construct step for step with a
    /// few differences. The water renderer is looked up under Water/MountainDetails02, and
    /// GroundLayer/Collision has its layer and material set both before and after the flames.
    /// Mountain02 leftovers are removed instead of Ground02, and there is no optional Cave cleanup.
    /// </summary>
    public void ConstructB()
    {
        gameObject.tag = "Scenery";

        if (gameObject.transform.Find("Water"))
        {
            gameObject.transform.Find("Water/MountainDetails02").GetComponentInChildren<MeshRenderer>().sortingLayerName = "Water";
            gameObject.transform.Find("Water/MountainDetails02").GetComponentInChildren<MeshRenderer>().sortingOrder = 0;
            //Water Collider Check
            gameObject.transform.Find("Water/Collision").GetComponentInChildren<PolygonCollider2D>().isTrigger = true;
            gameObject.transform.Find("Water/Collision").gameObject.tag = "Water";

            // Tile set-up is identical in Construct, ConstructB and ConstructC, so any change to
            // frame paths, FPS, mesh or placement has to be made in all three.
            if (gameObject.transform.Find("WaterTop"))
            {
                int ChildNumber = transform.Find("WaterTop").transform.childCount;
                Waters = new Transform[ChildNumber];
                for (i = 0; i < ChildNumber; i++)
                {
                    Waters[i] = transform.Find("WaterTop").GetChild(i);
                    Waters[i].transform.Find("TileObject/tile_obj");

                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshRenderer>().sortingLayerName = "Water";
                    Waters[i].transform.Find("TileObject/tile_obj").gameObject.AddComponent<AnimWaterSurface>();
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().FPS = 12;
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites = new Texture[4];

                    if (Waters[i].gameObject.name == "TopLeft")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/004") as Texture;
                    }
                    if (Waters[i].gameObject.name == "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceRight/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceRight/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceRight/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceRight/004") as Texture;
                    }
                    if (Waters[i].gameObject.name != "TopLeft" && Waters[i].gameObject.name != "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/004") as Texture;
                    }
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshFilter>().mesh = FBXQuad.GetComponent<MeshFilter>().sharedMesh;
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localPosition = new Vector3(1.6f, 1.6f, 0f);
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localScale = new Vector3(3.2f, 3.2f, 0f);
                }
            }
        }
            //Collider Check
        gameObject.transform.Find("GroundLayer/Collision").gameObject.layer = 8;
        // GroundLayer/Collision is configured here, ahead of the flames, and again below with the
        // same layer and material; only the later pass also sets the Ground tag.
        gameObject.transform.Find("GroundLayer/Collision").GetComponent<PolygonCollider2D>().sharedMaterial = Resources.Load("SimpleMaterial") as PhysicsMaterial2D;

        if (gameObject.transform.Find("Flames"))
        {
            int ChildNumber = transform.Find("Flames").transform.childCount;
            print("ChildCount " + ChildNumber);
            Flames = new Transform[ChildNumber];
            for (i = 0; i < ChildNumber; i++)
            {
                Flames[i] = transform.Find("Flames").GetChild(i);
            }
            print("LayerDetect FlamesLeng: " + Flames.Length);
            // PlaceFlames runs after the Flames loop for the same shared-counter reason as in
            // Construct.
            PlaceFlames();


        }

        //False Platform check
        gameObject.transform.Find("FalsePlatform/Collision").tag = "Ground";
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.layer = 8;
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.AddComponent<FalsePlataform>();
        gameObject.transform.Find("Sensor/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;
        gameObject.transform.Find("Sensor/Collision").gameObject.AddComponent<FalsePlatformSensor>();

        //Collider Check
        gameObject.transform.Find("GroundLayer/Collision").tag = "Ground";
        gameObject.transform.Find("GroundLayer/Collision").gameObject.layer = 8;
        gameObject.transform.Find("GroundLayer/Collision").GetComponent<PolygonCollider2D>().sharedMaterial = Resources.Load("SimpleMaterial") as PhysicsMaterial2D;

        //Enemy Wall Check
        gameObject.transform.Find("EnemyWall/Collision").gameObject.layer = 12;
        gameObject.transform.Find("EnemyWall/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;

        //Spike Check
        gameObject.transform.Find("Spikes/Collision").GetComponent<PolygonCollider2D>().isTrigger = true; 
        gameObject.transform.Find("Spikes/Collision").tag = "EnemyAttack";
        gameObject.transform.Find("Spikes/Collision").gameObject.layer = 11;

        //Remove Rest
        Destroy(gameObject.transform.Find("Sensor/Mountain02").gameObject);
        Destroy(gameObject.transform.Find("EnemyWall/Mountain02").gameObject);
        // Same one-shot removal as Construct. It comes after the Mountain02 leftovers under Sensor
        // and EnemyWall, which must both exist, are queued for destruction.
        Destroy(gameObject.GetComponent<LevelConstructor>());
    }

    /// <summary>
    /// Run by Start for Level_C and BossC scene names. It keeps Construct's order of steps, uses
    /// Water/MountainDetails02 for the water renderer like ConstructB, and removes Fortress02
    /// leftovers from Sensor and EnemyWall with no Cave cleanup.
    /// </summary>
    public void ConstructC()
    {
        gameObject.tag = "Scenery";

        if (gameObject.transform.Find("Water"))
        {
            gameObject.transform.Find("Water/MountainDetails02").GetComponentInChildren<MeshRenderer>().sortingLayerName = "Water";
            gameObject.transform.Find("Water/MountainDetails02").GetComponentInChildren<MeshRenderer>().sortingOrder = 0;
            //Water Collider Check
            gameObject.transform.Find("Water/Collision").GetComponentInChildren<PolygonCollider2D>().isTrigger = true;
            gameObject.transform.Find("Water/Collision").gameObject.tag = "Water";

            if (gameObject.transform.Find("WaterTop"))
            {
                int ChildNumber = transform.Find("WaterTop").transform.childCount;
                Waters = new Transform[ChildNumber];
                for (i = 0; i < ChildNumber; i++)
                {
                    Waters[i] = transform.Find("WaterTop").GetChild(i);
                    Waters[i].transform.Find("TileObject/tile_obj");

                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshRenderer>().sortingLayerName = "Water";
                    Waters[i].transform.Find("TileObject/tile_obj").gameObject.AddComponent<AnimWaterSurface>();
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().FPS = 12;
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites = new Texture[4];

                    if (Waters[i].gameObject.name == "TopLeft")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceLeft/004") as Texture;
                    }
                    if (Waters[i].gameObject.name == "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/SurfaceRight/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/SurfaceRight/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/SurfaceRight/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/SurfaceRight/004") as Texture;
                    }
                    if (Waters[i].gameObject.name != "TopLeft" && Waters[i].gameObject.name != "TopRight")
                    {
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[0] = Resources.Load("SurfaceWaterFrames/001") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[1] = Resources.Load("SurfaceWaterFrames/002") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[2] = Resources.Load("SurfaceWaterFrames/003") as Texture;
                        Waters[i].transform.Find("TileObject/tile_obj").GetComponent<AnimWaterSurface>().WaterTopSprites[3] = Resources.Load("SurfaceWaterFrames/004") as Texture;
                    }
                    Waters[i].transform.Find("TileObject/tile_obj").GetComponent<MeshFilter>().mesh = FBXQuad.GetComponent<MeshFilter>().sharedMesh;
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localPosition = new Vector3(1.6f, 1.6f, 0f);
                    Waters[i].transform.Find("TileObject/tile_obj").transform.localScale = new Vector3(3.2f, 3.2f, 0f);
                }
            }
        }

        // A level without a Flames child skips PlaceFlames entirely, leaving Flames null and
        // NCheckPoint at zero.
        if (gameObject.transform.Find("Flames"))
        {
            int ChildNumber = transform.Find("Flames").transform.childCount;
            print("ChildCount " + ChildNumber);
            Flames = new Transform[ChildNumber];
            for (i = 0; i < ChildNumber; i++)
            {
                Flames[i] = transform.Find("Flames").GetChild(i);
            }
            print("LayerDetect FlamesLeng: " + Flames.Length);
            PlaceFlames();
        }

        //False Platform check
        gameObject.transform.Find("FalsePlatform/Collision").tag = "Ground";
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.layer = 8;
        gameObject.transform.Find("FalsePlatform/Collision").gameObject.AddComponent<FalsePlataform>();
        gameObject.transform.Find("Sensor/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;
        // False platform, sensor, ground, enemy wall and spike set-up below matches the other
        // routines and needs the same children to exist.
        gameObject.transform.Find("Sensor/Collision").gameObject.AddComponent<FalsePlatformSensor>();

        //Collider Check
        gameObject.transform.Find("GroundLayer/Collision").tag = "Ground";
        gameObject.transform.Find("GroundLayer/Collision").gameObject.layer = 8;
        gameObject.transform.Find("GroundLayer/Collision").GetComponent<PolygonCollider2D>().sharedMaterial = Resources.Load("SimpleMaterial") as PhysicsMaterial2D;

        //Enemy Wall Check
        gameObject.transform.Find("EnemyWall/Collision").gameObject.layer = 12;
        gameObject.transform.Find("EnemyWall/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;

        //Spike Check
        gameObject.transform.Find("Spikes/Collision").GetComponent<PolygonCollider2D>().isTrigger = true;
        gameObject.transform.Find("Spikes/Collision").tag = "EnemyAttack";
        gameObject.transform.Find("Spikes/Collision").gameObject.layer = 11;

        //Remove Rest
        Destroy(gameObject.transform.Find("Sensor/Fortress02").gameObject);
        Destroy(gameObject.transform.Find("EnemyWall/Fortress02").gameObject);
        // Destruction of the leftovers and of this component is deferred until after the current
        // frame's update, so Start still reaches the LevelPrefabCreator spawn.
        Destroy(gameObject.GetComponent<LevelConstructor>());
    }
}
