/*
 * Drives a ground enemy that patrols between floor checks, halts when the player is in its
 * trigger, and casts a projectile at them on a timed cycle. Update runs in a fixed order each
 * frame: freeze handling, floor line casts, death cleanup, then choosing Walk or an attack.
 * FixedUpdate turns Walk into velocity using the GroundA and GroundB flags that Update computed.
 * Disparate clears PlayerPresence after each cast, so OnTriggerStay2D must report the player again
 * before the next cycle can start.
 */
using UnityEngine;
using System;

public class EvilMage : MonoBehaviour
{
    /// <summary>
    /// When set, Update never starts walking on its own and Start forces the mage to face left.
    /// </summary>
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA, GroundB, Attack;
    [HideInInspector]public bool Walk;
    [HideInInspector]public bool Death;
    private GameObject Player;
    public GameObject Burst, MagicBall;
    private bool PlayerPresence;
    public Transform FloorCheck, FloorCheck2;
    public Transform ShooterPoint;
    private float TimeAttack;
    /// <summary>
    /// +1 moves right with the child sprite's x scale at -1; -1 moves left with scale +1.
    /// </summary>
    private int Direction;
    public int InitialDirection;
    private bool Dispared;
    [HideInInspector]public bool Frozed;
    private float FrozedTime;
    [HideInInspector]public float MaxFrozedTime;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    public AudioClip CastSpell;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");

        //mirado a la derecha
        if(InitialDirection == 0)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            Direction = 1;
        }
        else
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }    

        if(Stoped)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Frozed)
        {
            // Untagging the child hitbox keeps anything that matches the EnemyAttack tag from
            // treating it as harmful while frozen; thawing restores the tag.
            Anim.transform.GetChild(0).gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0,0.72f,1,1);
            Walk = false;
            Attack = false;
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // In the last second of the freeze the mage shakes: 0.05 left when the time in tenths
            // is even, 0.05 right when odd, flipping about every 0.1 s.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (Math.Round(FrozedTime,1) * 10 % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            if(FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1,1,1,1);
                Anim.transform.GetChild(0).gameObject.tag = "EnemyAttack";
                Walk = !Stoped;
                // Clearing TimeAttack and Dispared restarts an attack that the freeze interrupted
                // instead of resuming it.
                TimeAttack = 0;
                Dispared = false;
                Anim.speed = 1;
                Frozed = false;
            }
        }

        //Animaciones
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            // A hit on the Ground or EnemyWall layer along the line to FloorCheck makes
            // FixedUpdate turn the mage right; FloorCheck2 below turns it left and wins if both
            // lines hit.
            GroundA = true;
        }
        else 
        {
            GroundA = false;
        }

        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }

        if(Death)
        {
            // LootSpawn being enabled serves as a once-only flag: it is disabled after spawning,
            // so these effects run on the first dead frame while the lines after it repeat until
            // the delayed Destroy.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {

                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);

                // The death sound plays from a temporary object so the mage's destruction 0.25 s
                // later does not cut it off; the object removes itself after 2 s.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2f);
                gameObject.GetComponent<LootSpawn>().Spawn();
                gameObject.GetComponent<LootSpawn>().enabled = false;

                Walk = false;
                Attack = false;
            }            
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Anim", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }

        //Movimientos
        if (!PlayerPresence && !Death && !Stoped && !Frozed)
        {
            Walk = true;
        }
        
        // TimeAttack 0.001 marks the cycle as started, so this branch won't refire and the next
        // check hands each frame to PrepareToAttack.
        if(PlayerPresence && TimeAttack == 0 && !Death && !Frozed)
        {
            Walk = false;
            Attack = true;
            TimeAttack = 0.001f;
        }

        if(TimeAttack >= 0.001f && !Frozed)
        {
            PrepareToAttack();
        }
    }

    /// <summary>
    /// Casts once after 1 s, keeps the sprite facing the player, and after 3 s resets so a new
    /// cycle can start. At 60 fps the cast comes about 60 frames in and the reset about 180.
    /// </summary>
    public void PrepareToAttack()
    {
        Walk = false;
        Body.velocity = new Vector2(0, Body.velocity.y);
        Anim.SetLayerWeight(1, 1);
        TimeAttack += Time.deltaTime;

        if(TimeAttack > 1 && !Dispared)
        {
            Disparate();
        }

        if (Player.transform.position.x < gameObject.transform.position.x)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }

        if (Player.transform.position.x > gameObject.transform.position.x)
        {
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        }

        if (TimeAttack > 3)
        {
            TimeAttack = 0;
            Dispared = false;
        }
    }

    public void Disparate()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        GetComponent<AudioSource>().PlayOneShot(CastSpell);

        Dispared = true;
        GameObject Ball = Instantiate(MagicBall, ShooterPoint.transform.position, ShooterPoint.transform.rotation);
        // Negating the EvilMageSprite scale aims the ball: a sprite x scale of -1 (facing right)
        // gives the ball +1.
        Ball.transform.localScale = gameObject.transform.Find("EvilMageSprite").transform.localScale * -1;
        PlayerPresence = false;
        Body.velocity = new Vector2(0, Body.velocity.y);
    }

    private void FixedUpdate()
    {
        //Movimientos
        if(Walk)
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

            Body.velocity = new Vector2(Direction, Body.velocity.y);

            Anim.SetInteger("Anim", 1);
            Anim.SetLayerWeight(1, 0);

            if (Direction < 0)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }

            if (Direction > 0)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Only ever set true here; it stays true after the player leaves until Disparate
            // clears it.
            PlayerPresence = true;
        }
    }
}
