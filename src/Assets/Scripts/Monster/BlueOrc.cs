/*
 * Drives a ground enemy that walks back and forth between wall sensors and stops to swing at the
 * player whenever the player is inside its trigger. Update reads the sensors, handles freezing and
 * death, and decides between the Walk and Attack flags. FixedUpdate applies velocity and times the
 * swing. TimeAttack both times the swing and, while nonzero, marks one as in progress, so Update
 * starts a new swing only after FixedUpdate resets it to 0.
 */
using UnityEngine;

public class BlueOrc : MonoBehaviour
{
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    bool GroundA;
    bool GroundB;
    [HideInInspector]
    public bool Walk;
    bool Attack;
    [HideInInspector]
    public bool Death;
    GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    bool PlayerPresence;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    float TimeAttack;
    int Direction;
    public int InitialDirection;
    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);

        // Faces the player at spawn when an object named Player exists. InitialDirection 1 or -1
        // overrides this and any other value keeps it; Stoped overrides both by facing left.
        if (GameObject.Find("Player"))
        {
            if (GameObject.Find("Player").transform.position.x < transform.position.x)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
                Direction = -1;
            }
            else
            {
                Direction = 1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            }
        }
        if (InitialDirection ==1)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        if (InitialDirection == -1)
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
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            // The hit collider is switched off too, so a swing interrupted by freezing does not
            // leave it active.
            ColliderAttack.SetActive(false);
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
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
                // A stopped orc stays still after thawing.
                Walk = !Stoped;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        // GroundA and GroundB detect Ground or EnemyWall toward each floor-check point. Walking
        // turns right on GroundA and left on GroundB, and GroundB wins when both hit.
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;

        }
        else { GroundA = false; }
        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground"))|| Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;

        }
        else { GroundB = false; }
        if (Death)
        {
            // An enabled LootSpawn serves as a run-once guard. It is disabled inside this block,
            // so the burst, loot and sound play only on the first death frame.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {
                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);
                gameObject.GetComponent<LootSpawn>().Spawn();
                Walk = false;
                Attack = false;
                gameObject.GetComponent<LootSpawn>().enabled = false;
                // The sound lives on its own object so it keeps playing after the orc is destroyed
                // 0.25 s later.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);
            }
       
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }


        if (!PlayerPresence && !Death && !Stoped && !Frozed)
        {
            Walk = true;
        }


        // The value 0.001 marks the swing as started, so this block cannot restart it before
        // FixedUpdate resets TimeAttack to 0.
        if (PlayerPresence && TimeAttack == 0 && !Death && !Frozed)
        {
            Walk = false;
            Anim.SetInteger("Attack", 0);
            Attack = true;
            TimeAttack = 0.001f;

        }


    }
    private void FixedUpdate()
    {
        if (Walk)
        {
            if (GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
            // Moves at 3 units per second along Direction and keeps the current vertical speed.
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetLayerWeight(1, 0);
        }
        if (Attack)
        {
            TimeAttack += Time.deltaTime;
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetInteger("Attack", 1);
            Anim.SetLayerWeight(1, 1);
            // The orc turns to face the player only in the first 0.05 s; after that its facing is
            // locked for the swing.
            if (TimeAttack < 0.05f)
            {
                if (Player.transform.position.x >= gameObject.transform.position.x)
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
            // The hit collider is on from 0.5 s to 0.6 s. After that, each step turns it on and
            // then off again, so it ends up off.
            if (TimeAttack >= 0.5f)
            {
                ColliderAttack.SetActive(true);
            }
            if (TimeAttack >= 0.6f)
            {
                ColliderAttack.SetActive(false);
            }
            // At 1 s the swing ends and PlayerPresence is cleared. The stay callback sets it again
            // while the player is still inside, so another swing follows.
            if (TimeAttack >= 1f)
            {
                Attack = false;
                Anim.SetInteger("Attack", 0);
                TimeAttack = 0;
                PlayerPresence = false;
            }

        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerPresence = true;
        }

    }
}
