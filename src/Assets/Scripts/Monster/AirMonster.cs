/*
 * Drives a flying enemy that patrols sideways between wall sensors, dives at the player, can be
 * frozen, and dies with loot and a sound. Update reads the sensors, handles freezing and death,
 * and chooses between the Flight and Attack flags. FixedUpdate turns those flags into Rigidbody2D
 * velocity. On spawn, GoToIdealPosition first lifts the enemy out of the ground, and the height it
 * then has becomes its patrol height. PlayerPresence, TimeFlight and TimeAttack are shared by the
 * trigger callback and both update loops to gate and time each dive.
 */
using UnityEngine;

public class AirMonster : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;
    public bool Stoped;

    [HideInInspector]
    public bool Flight;
    float TimeFlight;
    bool Attack;
    [HideInInspector]
    public bool Death;

    GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    bool PlayerPresence;
    float TimeAttack;
    public float YMultiplier;
    /// <summary>
    /// 1 moves right with the first child's x scale at -1, and -1 moves left with scale 1.
    /// </summary>
    int Direction;
    public int InitialDirection;
    public GroundChecker GC;
    bool IdealAltitude;
    bool GroundA;
    bool GroundB;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    /// <summary>
    /// Patrol reference point in local space; an x of 0 means it has not been captured yet.
    /// </summary>
    Vector3 StartPosition;
    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    void Start()
    {
        GC = transform.Find("Sprites/GroundChecker").GetComponent<GroundChecker>();
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
  
        if (InitialDirection == 0)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        else
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
        if (Stoped)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }
    void Update()
    {
        if (Frozed)
        {
            // Clears the EnemyAttack tag while frozen; it is restored when the freeze ends.
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Flight = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // Shakes during the last second of the freeze. The time is rounded to tenths and
            // multiplied by ten to pick the side: 2.43 s gives 24, which is even, so it steps 0.05
            // left; 2.5 s gives 25, which is odd, so it steps right.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (System.Math.Round(FrozedTime, 1) * 10 % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Flight = true;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
    
        // Captures the patrol height once the enemy is clear of the ground. This is taken again
        // every frame while the stored x remains 0.
        if(StartPosition.x == 0 && IdealAltitude)
        {
            StartPosition = transform.localPosition;
    
        }
        // GroundA and GroundB detect Ground or EnemyWall between the enemy and each floor-check
        // point. Patrol turns right on GroundA and left on GroundB, and GroundB wins when both
        // hit.
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;

        }
        else { GroundA = false; }
        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else { GroundB = false; }
        if (Death)
        {
            // An enabled LootSpawn works as a run-once guard. It is disabled at the end of this
            // block, so the burst, loot and sound happen on the first death frame only.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {
                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000,1000,0);
                Instantiate(Burst, transform.position, transform.rotation);
                // The sound plays from a separate object so it outlives this enemy, which is
                // destroyed after 0.25 s. The sound object is removed after 2 s.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2f);
                gameObject.GetComponent<LootSpawn>().Spawn();
                Flight = false;
                Attack = false;
                gameObject.GetComponent<LootSpawn>().enabled = false;
            }
            Anim.SetLayerWeight(1, 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }
        
        if (!IdealAltitude)
        {

            GoToIdealPosition();
        }
        if (!PlayerPresence && !Death && !Stoped && !Attack && !Frozed)
        {
            Flight = true;
        }

        // A dive needs the player in range, the enemy clear of the ground, and more than 1.5 s of
        // flight since spawn or since the last dive.
        if (PlayerPresence && !Death && !Stoped && !GC.InGround && TimeFlight > 1.5f && !Frozed)
        {
            Flight = false;
            Attack = true;
        }


    }
    private void FixedUpdate()
    {
        if (Flight && IdealAltitude)
        {
            TimeFlight += Time.deltaTime;
            if (GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if (GroundB)
            {
                Direction =-1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step this is
            // 50 * 0.02 = 1 unit per second.
            Body.velocity = new Vector2(50 * Direction * Time.deltaTime,Body.velocity.y);
            if(transform.localPosition.y < StartPosition.y - 0.5f)
            {
                Body.velocity = new Vector2(Body.velocity.x, 50 * Time.deltaTime);
            }
            
        }
        if (Attack)
        {
           
            if (TimeAttack == 0)
            {
                Anim.SetInteger("Attack", 1);
                YMultiplier = -1;
                if (Player.transform.position.x>= gameObject.transform.position.x)
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                    Direction = 1;
                }
                else
                {
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                    Direction = -1;
                }
             

            }
            TimeAttack += Time.deltaTime;
            if (TimeAttack > 0)
            {
                Anim.SetLayerWeight(1, 1);
                // For the first 0.5 s the enemy rises at 2 units per second as a wind-up.
                if (TimeAttack < 0.5f)
                {
                    Body.velocity = new Vector2(0, 2);
                    Anim.SetInteger("Attack", 0);
                }
                else
                {
                    Anim.SetInteger("Attack", 1);
                    // YMultiplier climbs from -1 to 1 at one per second. Over about 2 s the
                    // vertical speed therefore goes from 8 down to 8 up, making a
                    // downward-then-upward arc at 5 units per second toward the side the player
                    // was on.
                    Body.velocity = new Vector2(5 * Direction, YMultiplier * 8);
                    YMultiplier += Time.deltaTime;
                    // Ends the dive and resets TimeFlight, so the 1.5 s flight cooldown starts
                    // again.
                    if (YMultiplier >= 1)
                    {
                        Body.velocity = new Vector2(Body.velocity.x, 0);
                        Anim.SetLayerWeight(1, 0);
                        TimeFlight = 0;
                        Flight = true;
                        PlayerPresence = false;
                        Attack = false;
                        TimeAttack = 0;
                    }
                }
            }


        }
    }
    void GoToIdealPosition()
    {
        // Each frame the enemy is still in the ground, it is raised 2 units. The first frame it is
        // clear sets IdealAltitude for good.
        if (GC.InGround && !IdealAltitude)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        }
        else
        {
            IdealAltitude = true;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Presence only registers after 1.5 s of flight, so contact during the cooldown is
        // ignored.
        if (other.gameObject.tag == "Player" && TimeFlight > 1.5f)
        {
            PlayerPresence = true;
        }

    }
}
