/*
 * Runs a boss fight in which Update aims the eyes at the player, handles hopping, dodging and hit
 * reactions, and turns the Behavior number into one action flag, while FixedUpdate times whichever
 * action is flagged and chooses the next Behavior. NShoot, SpawnPosition and the action timers are
 * shared, and CounterAttack and TackingDamage reset them when they cut an action short. Once Death
 * is set, Dying runs every frame: it clears other enemies, opens DoorToOpen, flashes, and after
 * twenty 0.2 s cycles tells the camera and destroys the boss.
 */
using UnityEngine;

public class WitcherUltra : MonoBehaviour {
	private Rigidbody2D Body;
    [HideInInspector]
	public bool Death;
    private GameObject Player;
    public Transform ShootPoint;
    public GameObject Bullet;
    public GameObject LightningObj;
    public GameObject[] Mon;
	public bool Lightning;
    /// <summary>
    /// Selects the action: 0 idle, 1 spawn monsters, 2 aimed flame, 3 lightning; -10 is set after
    /// death and matches none.
    /// </summary>
    private int Behavior;
    private bool Idle;
    private bool SpawnMonster;
    private bool DirectionalShoot;
    [HideInInspector]
    public bool NearGrond;
    [HideInInspector]
    public int Direction;
    private float TimeIdle, MaxTimeIdle, TimeSpawnMonster, TimeLightning, TimeDirectionalShoot, MaxTimeDirectionalShoot, TimeTeleport, TimeFlutuate;
    /// <summary>
    /// This class only zeroes or advances TimeDamage, so a hit reaction starts when it is set
    /// positive from outside; only the exact value 0.00001 also triggers the counter-attack and hit
    /// sound.
    /// </summary>
    [HideInInspector]
    public float TimeDamage;
    /// <summary>
    /// Counts spawn ticks in the spawn action and strikes in the lightning action; both actions end
    /// after two.
    /// </summary>
    private int NShoot;
    private int i;
    private int FlutuateDirection;
    private int NexBehavior;
    private int NextLocation;
    private Quaternion Rotacao;
    public GameObject P;
    private GameObject Emission;
    public Transform[] Locations;
    public GameObject TeleportEffect;
    public GameObject DeathBurst;
    private Vector3 SpawnPosition;
    public GameObject Spawner;
    public Animator Anim;
    public Animator AnimEyes;
    private Vector3 InitialPosition;
	private bool CanWalk;
	private int WalkPass;
	private float WalkTime;
    /// <summary>
    /// 4 while walking; CounterAttack doubles it to 8 for the dash, and Update treats any value
    /// other than 4 as a dash still running.
    /// </summary>
    private float XVelocityWalk;
    private float TimeCounterAttack;
    private float TimeDying;
    /// <summary>
    /// Counts completed 0.2 s flash cycles while dying.
    /// </summary>
    private int KDying;
    public MetalDoor DoorToOpen;
    public AudioSource ASource;
    public AudioClip[] SoundHit;
    // Use this for initialization
    void Start () {
    	CanWalk = true;
        XVelocityWalk = 4f;
        Emission = transform.Find ("Sprites/FlameEmission").gameObject;
        // ShootPoint is always looked up here, replacing any value set in the inspector.
        ShootPoint = Emission.transform.Find ("StartPoint");
        ShootPoint.GetComponent<SpriteRenderer> ().enabled = false;
        MaxTimeDirectionalShoot = 1.25f;
        MaxTimeIdle = 2f;
        WalkTime = 1.5f;
        InitialPosition = transform.position;
    	AnimEyes = transform.Find ("Sprites/Eyes").GetComponent<Animator> ();
        Anim = transform.Find("Sprites").GetComponent<Animator> ();
    	Body = GetComponent<Rigidbody2D> ();
    	// The fight opens with an aimed flame.
    	Behavior = 2;
    	P = GameObject.Find ("Player");
        // This second lookup replaces the Animator found under Sprites just above.
        Anim = GetComponentInChildren<Animator>();
        FlutuateDirection = 1;
        SpawnPosition = new Vector3(47f, -96.84f, 0);
        ASource = GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update () {
        if (Death)
        {
            // TimeDying is 0 only on the first death frame, because Dying advances it and later
            // wraps it to 0.0001, so this cleanup runs once.
            if (TimeDying == 0){
                Idle = false;
                Behavior = -10;
                CanWalk = false;
                SpawnMonster = false;
                DirectionalShoot = false;
                Lightning = false;
                TimeDamage = 0;
                foreach (GameObject Enemy in GameObject.FindGameObjectsWithTag("EnemyTag"))
                {
                    Destroy(Enemy);
                }
            if (GameObject.Find("Player"))
            {
                P.transform.Find("Idle/Body").GetComponent<BoxCollider2D>().enabled = false;
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            print("caraca");
            }
            Dying();
        }
        else
        {
            if (P)
            {
                // Eye values split the view into above or below y -88 and into left, centre or
                // right of a band 4 units either side of the boss; with the boss at x 96, a player
                // at x 101 and y -90 gets Eye 1.
                if (P.transform.localPosition.y >= -88)
                {
                    if (P.transform.localPosition.x >= transform.position.x + 4)
                    {
                        AnimEyes.SetInteger("Eye", 2);
                    }
                    if (P.transform.localPosition.x < transform.position.x - 4)
                    {
                        AnimEyes.SetInteger("Eye", -2);
                    }
                    if (P.transform.localPosition.x < transform.position.x + 4 && P.transform.localPosition.x >= transform.position.x - 4)
                    {
                        AnimEyes.SetInteger("Eye", 3);
                    }
                }
                else
                {
                    if (P.transform.localPosition.x >= transform.position.x + 4)
                    {
                        AnimEyes.SetInteger("Eye", 1);
                    }
                    if (P.transform.localPosition.x < transform.position.x - 4)
                    {
                        AnimEyes.SetInteger("Eye", -1);
                    }
                    if (P.transform.localPosition.x < transform.position.x + 4 && P.transform.localPosition.x >= transform.position.x - 4)
                    {
                        AnimEyes.SetInteger("Eye", 0);
                    }
                }
                
            }

            if (P)
            {
                
            

            if (CanWalk)
            {
                Walking();
            }
            else
            {
                // With walking off, a changed XVelocityWalk means a dash is under way, so it is
                // continued; otherwise the boss holds still.
                if (XVelocityWalk != 4)
                {
                    CounterAttack();
                }
                else
                {
                    Body.velocity = new Vector2(0, 0);
                }
            }

            if (TimeDamage > 0)
            {
                TackingDamage();
            }

            // The flag is set every frame while Behavior holds, so finishing an action and picking
            // the same Behavior again restarts it.
            if (Behavior == 0)
            {
                Idle = true;
            }
            if (Behavior == 1)
            {
                SpawnMonster = true;
            }
            if (Behavior == 2)
            {
                DirectionalShoot = true;
            }
            if (Behavior == 3)
            {
                Lightning = true;
            }

            }
            else
            {
                Body.velocity = new Vector2(0, 0);
                Lightning = false;
                DirectionalShoot = false;
                SpawnMonster = false;
            }
        }


        

    }

    void CounterAttack()
    {
        // Only the first frame sets up the dash: it snaps back to the starting height, cancels any
        // spawn, flame or lightning in progress, and raises TimeLightning to at least 2.5 so the
        // next lightning strike comes at once.
        if (TimeCounterAttack == 0)
        {
            transform.position = new Vector3(transform.position.x, InitialPosition.y, 1);
            Lightning = false;
            NShoot = 0;
            TimeSpawnMonster = 0;
            SpawnMonster = false;
            ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
            Emission.GetComponent<FlameEmission>().CanEmit = false;
            DirectionalShoot = false;
            if (TimeLightning < 2.5f)
            {
                TimeLightning = 2.5f;
            }
            CanWalk = false;
            XVelocityWalk = XVelocityWalk * 2;
            // The dash goes away from the player at speed 15 unless the boss is within 8 units of
            // the edge at x 78 or 114 on that side; at x 90 with the player at 100 it dashes left,
            // but at x 84 it dashes right.
            if (transform.position.x < P.transform.position.x)
            {
                Body.velocity = new Vector2(-15, Body.velocity.y);
                if ((transform.position.x - 8) < 78)
                {
                    Body.velocity = new Vector2(15, Body.velocity.y);
                }
            }

            if (transform.position.x > P.transform.position.x)
            {
                Body.velocity = new Vector2(15, Body.velocity.y);
                if ((transform.position.x + 8) > 114)
                {
                    Body.velocity = new Vector2(-15, Body.velocity.y);
                }
            }

            if (transform.position.y > InitialPosition.y)
            {
                Body.velocity = new Vector2(Body.velocity.x, 1);
            }

            


        }

        MaxTimeIdle = 2f;

        TimeCounterAttack = TimeCounterAttack + Time.deltaTime;
        // After 0.35 s the speed marker returns to 4, which stops Update from calling this again,
        // and walking resumes.
        if (TimeCounterAttack > 0.35f)
        {
            XVelocityWalk = 4f;
            TimeCounterAttack = 0;
            Body.velocity = new Vector2(0, 0);
            CanWalk = true;
        }
    }

    void FixedUpdate()
    {
        if (!Death)
        {
            if (Idle)
            {
                // Time.deltaTime inside FixedUpdate is the fixed step, so these timers count
                // physics time.
                TimeIdle = TimeIdle + Time.deltaTime;
                if (TimeIdle > 1)
                {
                    Idle = false;
                    TimeIdle = 0;
                    Behavior = 1;
                }
            }
            if (SpawnMonster)
            {
                // The return leaves FixedUpdate entirely, skipping the other actions for this
                // step.
                if (!P)
                {
                    return;
                }
                TimeSpawnMonster = TimeSpawnMonster + Time.deltaTime;
                // Each tick past 1 s creates a spawner with a random monster from Mon only when
                // fewer than two EnemyTag objects exist, but counts toward the two ticks either
                // way.
                if (TimeSpawnMonster > 1)
                {
                    if (GameObject.FindGameObjectsWithTag("EnemyTag").Length < 2)
                    {
                        GameObject SP = Instantiate(Spawner, SpawnPosition, transform.rotation);
                        SP.GetComponent<MonsterSpawner>().IDMonster = 0;
                        SP.GetComponent<MonsterSpawner>().Monster[0] = Mon[Random.Range(0, Mon.Length)];
                        TimeSpawnMonster = 0;
                        NShoot++;
                    }
                    else
                    {
                        TimeSpawnMonster = 0;
                        NShoot++;
                    }

                    if (NShoot >= 2)
                    {
                        NShoot = 0;
                        TimeSpawnMonster = 0;
                        SpawnMonster = false;
                        Behavior = 2;
                    }
                } else
                {
                    if (P)
                    {
                        // In the last tenth of a second before a tick, the spawn x is reset to 96
                        // and, while that is closer than 7 units to the player, rerolled to a
                        // whole number from 78 to 113 at the floor height.
                        if (TimeSpawnMonster >= 0.9f)
                        {
                            SpawnPosition = new Vector3(96f, -96.84f, 0);
                            while (Vector2.Distance(SpawnPosition, P.transform.position) < 7)
                            {
                                SpawnPosition = new Vector3(Random.Range(78, 114), -96.84f, 0);
                            }
                        }
                    }
                }
            }

            if (DirectionalShoot)
            {
                if (!P)
                {
                    return;
                }
                ShootPoint.GetComponent<SpriteRenderer>().enabled = true;
                // Angle from the shoot point to the player in degrees; a player straight above
                // gives 90.
                float angle = Mathf.Atan2(P.transform.position.y - ShootPoint.transform.position.y, P.transform.position.x - ShootPoint.transform.position.x) * Mathf.Rad2Deg;
                TimeDirectionalShoot = TimeDirectionalShoot + Time.deltaTime;
                // Normally the flame emits only from 1 s to 1.25 s; after a hit, TackingDamage
                // starts the timer at 0.5 and moves the end to 2 s, so the flame comes sooner and
                // lasts a full second.
                if (TimeDirectionalShoot >= 1f && TimeDirectionalShoot < MaxTimeDirectionalShoot)
                {
                    Rotacao = Quaternion.Euler(0, 0, angle);
                    // Slerp clamps its factor to 1, so the shoot point turns straight to the
                    // player.
                    ShootPoint.transform.rotation = Quaternion.Slerp(ShootPoint.transform.rotation, Rotacao, 40);
                    Emission.GetComponent<FlameEmission>().CanEmit = true;
                    Emission.SetActive(true);
                }
                if (TimeDirectionalShoot >= MaxTimeDirectionalShoot)
                {
                    ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
                    Emission.GetComponent<FlameEmission>().CanEmit = false;
                    MaxTimeDirectionalShoot = 1.25f;
                    TimeDirectionalShoot = 0;
                    DirectionalShoot = false;
                    // The integer Random.Range picks 1, 2 or 3, so idle is never chosen here.
                    Behavior = Mathf.FloorToInt(Random.Range(1, 4));
                }

            }

            if (Lightning)
            {
                if (!P)
                {
                    return;
                }

                TimeLightning = TimeLightning + Time.deltaTime;
                // Every 2.5 s a lightning object is placed at the player's x on the floor height;
                // the second strike ends the action.
                if (TimeLightning > 2.5f)
                {
                    SpawnPosition = new Vector3(P.transform.position.x, -99.25f, 0);
                    GameObject light = Instantiate(LightningObj, SpawnPosition, transform.rotation);
                    NShoot++;
                    TimeLightning = 0;
                    light.transform.position = SpawnPosition;
                }

                if (NShoot > 1)
                {
                    NShoot = 0;
                    TimeLightning = 0;
                    Lightning = false;
                    XVelocityWalk = 4;
                    MaxTimeIdle = 2;
                    Behavior = Mathf.FloorToInt(Random.Range(1, 4));
                }
                else
                {

                }
            }

        }
        
    }

    void Walking()
    {
		// A hop starts when WalkTime holds its reset value 1.5. It pushes the boss away from the
		// player, unless the boss is already past x 106 on the right or below x 86 on the left,
		// where it moves back.
		if (WalkTime == 1.5f){
			float mov = Random.value;		
			if (transform.position.x > P.transform.position.x)
			{
				Body.velocity = new Vector2 (XVelocityWalk, Body.velocity.y);
                if (transform.position.x > 106)
                {
                    Body.velocity = new Vector2(-XVelocityWalk, Body.velocity.y);
                }
				mov = -1;
			}
			if (transform.position.x < P.transform.position.x)
			{
				Body.velocity = new Vector2 (-XVelocityWalk, Body.velocity.y);
                if (transform.position.x < 86)
                {
                    Body.velocity = new Vector2(XVelocityWalk, Body.velocity.y);
                }
				mov = -1;
			}
		}
			
		// WalkTime becomes the vertical velocity and falls by 5 per second: from 1.5 it reaches 0
		// after 0.3 s, and the walk animation starts once it drops below -0.95, about 0.19 s
		// later.
		WalkTime = WalkTime - (Time.deltaTime * 5);
		Body.velocity = new Vector2 (Body.velocity.x, WalkTime);
		if (WalkTime < -0.95f)
		{
			Anim.SetLayerWeight (1, 1);
			Anim.SetInteger ("Walk", 1);
		}
		if (WalkTime < 0)
		{
			// The hop ends only when the boss has fallen below its starting height, which resets
			// WalkTime and so starts the next hop.
			if (transform.position.y < InitialPosition.y)
			{
				Anim.SetLayerWeight (1, 0);
				Anim.SetInteger ("Walk", 0);
				Body.velocity = new Vector2 (Body.velocity.x, 0);
				WalkTime = 1.5f;
			}
		}

    }

    void TackingDamage()
    {
        // Exact comparison: only the first frame after TimeDamage is set to 0.00001 triggers the
        // dash and sound, because the next steps move it off that value.
        if (TimeDamage == 0.00001f)
        {
            CounterAttack();
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            // Indices 0 to 2 are hit sounds; Dying plays index 3, so SoundHit needs four clips.
            ASource.PlayOneShot(SoundHit[Random.Range(0, 3)]);
        }
        Anim.SetLayerWeight(2, 1);
        TimeDamage = TimeDamage + Time.deltaTime;

        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 0, 0, 1);
        }
        if (TimeDamage >= 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }

        // After 2 s all actions are cancelled and the next one is an aimed flame.
        if (TimeDamage >= 2f)
        {
            Anim.SetLayerWeight(2, 0);
            TimeDamage = 0;
            Lightning = false;
            NShoot = 0;
            TimeSpawnMonster = 0;
            SpawnMonster = false;
            ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
            Emission.GetComponent<FlameEmission>().CanEmit = false;
            DirectionalShoot = false;
            TimeDirectionalShoot = 0.5f;
            MaxTimeDirectionalShoot = 2f;
            Behavior = 2;
        }
    }

    void Dying()
    {
        // Called on every frame of the death sequence, not just once.
        DoorToOpen.OpedDoor();
        if (TimeDying == 0)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(SoundHit[3]);
            Emission.SetActive(false);
            Body.gravityScale = 1;
            Anim.SetLayerWeight(2, 1);
            Anim.Play("WitcherBigDying", 2, 0);
       
        }
        // TimeDying equals 0.0001 only right after a cycle wraps, so each 0.2 s cycle after the
        // first gives a small random sideways push.
        if (TimeDying == 0.0001f)
        {
            Body.velocity = new Vector2(Random.Range(-1f, 1f), Body.velocity.y);
        }
        TimeDying = TimeDying + Time.deltaTime;

        if (TimeDying >= 0 && TimeDying < 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 0, 0, 1);
        }
        if (TimeDying >= 0.1f)
        {
            Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }

        // Wrapping to 0.0001 instead of 0 keeps the one-time setup above from running again.
        if (TimeDying >= 0.2f)
        {
            TimeDying = 0.0001f;
            KDying++;
        }

        // Twenty cycles of 0.2 s take roughly four seconds before the camera is told the boss is
        // beaten.
        if (KDying >= 20)
        {
            GameObject.Find("Main CameraMountain").GetComponent<CameraPos>().DefeatBoss = true;
            Destroy(gameObject);
        }
    }
}
