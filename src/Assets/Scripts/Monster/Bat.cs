/*
 * Drives a flying enemy that hovers near the player, fires a projectile, retreats and repeats, and
 * heads back to its spawn point when the player is far away. Approximate, Attack and Away form a
 * cycle: ApproximateFunction hands off to AttackFunction, which hands off to AwayFunction, which
 * hands back to ApproximateFunction. Update calls each function once per frame while its flag is
 * set and the bat is neither dead nor frozen. All movement is done by setting Rigidbody2D velocity
 * directly.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{

    public GameObject Burst;

    GameObject Player;
    bool Approximate;
    bool Attack;
    bool Away;
    bool CanShoot;
    [HideInInspector]
    public bool Death;

    Rigidbody2D Body;
    Animator Anim;
    Transform ShooterPoint;
  
    float TimeAttack;
    /// <summary>
    /// Time spent approaching since the last attack; an attack needs at least 3 s of it.
    /// </summary>
    float MinTimeMove;
    float MinTimeAway;

    Vector3 OriginalPositoion;

    public GameObject MagicBall;

    int Direction;

    [HideInInspector]
    public bool Frozed;
    float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    void Start()
    {
        Direction = 1;
        ShooterPoint = transform.Find("Sprites/Shooter");
        Approximate = true;
        Body = GetComponent<Rigidbody2D>();
        Player = GameObject.Find("Player");
        Anim = GetComponentInChildren<Animator>();
        OriginalPositoion = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Away = false;
            Attack = false;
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
                // A thawed bat resumes with a retreat.
                Away = true;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }
        if (Death)
        {
            Body.velocity = new Vector2(0, 0);
            // An enabled LootSpawn works as a run-once guard, so the burst, loot and sound happen
            // only on the first death frame.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {
                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);
                // A separate sound object keeps the death sound playing after the bat is destroyed
                // 0.25 s later; the object is removed after 2 s.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2);
                gameObject.GetComponent<LootSpawn>().Spawn();
                gameObject.GetComponent<LootSpawn>().enabled = false;
            }
            Attack = false;
            Away = false;
            Approximate = false;
            Anim.SetLayerWeight(1, 0);
            Destroy(gameObject, 0.25f);
        }
        // Player is tested with Unity's object truth check, so all behaviour here stops when that
        // object is missing or destroyed.
        if (!Death && Player && !Frozed)
        {
            // The Sprites child faces the player, with x scale -1 when the player is to the right.
            if (Player.transform.position.x > gameObject.transform.position.x)
            {
                transform.Find("Sprites").transform.localScale = new Vector3(-1, 1, 1);
                
            }
            else
            {
                transform.Find("Sprites").transform.localScale = new Vector3(1, 1, 1);
            }
            if (Away)
            {
                AwayFunction();
            }
            if (Attack)
            {
                AttackFunction();
            }
            // The approach runs only within 20 units, and the return home only beyond 40. Between
            // those distances neither runs and the last velocity is kept.
            if (Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 20)
            {
                ApproximateFunction();
            }
            if(Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) > 40)
            {
                GoToOriginalLocation();
            }
        }
     
    }
    void ApproximateFunction()
    {
   
        MinTimeMove += Time.deltaTime;
        CanShoot = true;
        Attack = false;
        TimeAttack = 0;
        Anim.SetInteger("Anim", 0);
        // Attacks when within 8 units after at least 3 s of approach. It stops and returns early,
        // so no further movement is set this frame.
        if (Vector3.Distance(gameObject.transform.position, new Vector3(Player.transform.position.x, Player.transform.position.y,Player.transform.position.z)) <= 8 && MinTimeMove >= 3)
        {
            MinTimeMove = 0;
            Body.velocity = new Vector2(0, 0);
            Attack = true;
            Approximate = false;
            return;
        }
        // Keeps the bat about 6 units to the side of the player. With the player at x 0, a bat at
        // x 10 moves left and one at x 4 moves right. On the left side, a bat at x -10 moves right
        // and one at x -3 moves left.
        if (gameObject.transform.position.x > Player.transform.position.x)
        {
            if(Player.transform.position.x + 6 <  gameObject.transform.position.x)
            {
                Body.velocity = new Vector2(-2, Body.velocity.y);
            }
            else
            {
                Body.velocity = new Vector2(2, Body.velocity.y);
            }
            
        }
        if (gameObject.transform.position.x < Player.transform.position.x)
        {
            if (Player.transform.position.x - 6 < gameObject.transform.position.x)
            {
                Body.velocity = new Vector2(-2, Body.velocity.y);
            }
            else
            {
                Body.velocity = new Vector2(2, Body.velocity.y);
            }
        }
        // The second check overrides the first. Any height below the player's y + 4 climbs at 2,
        // and anything at or above it descends at 2, holding the bat near 4 units above the
        // player.
        if (gameObject.transform.position.y > Player.transform.position.y + 0.5f)
        {
            Body.velocity = new Vector2(Body.velocity.x, -2);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 0);
        }
        if (gameObject.transform.position.y < Player.transform.position.y + 4)
        {

            Body.velocity = new Vector2(Body.velocity.x, 2);
        }
    }
    void AwayFunction()
    {
        
        Anim.SetInteger("Anim", 0);
        MinTimeAway += Time.deltaTime;
        if (MinTimeAway  >= 3)
        {
            Away = false;
            MinTimeAway = 0;
            Approximate = true;
        }
        // Moves horizontally away from the player and leaves the vertical speed unchanged, for 3
        // s.
        if (Player.transform.position.x < gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(2, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(-2, Body.velocity.y);
        }
    }
    void AttackFunction()
    {
        Approximate = false;
        Anim.SetInteger("Anim", 1);
        TimeAttack += Time.deltaTime;
        // Fires one projectile 0.5 s into the attack; CanShoot stops repeats in later frames.
        if(TimeAttack >= 0.5f && CanShoot)
        {
            CanShoot = false;
            GameObject obj;
            obj = Instantiate(MagicBall, ShooterPoint.transform.position, ShooterPoint.transform.rotation);
            // The projectile's scale is the negated Sprites scale, so it is mirrored opposite to
            // the bat's sprite facing.
            obj.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
        }
        // At 0.85 s the attack ends and the retreat begins.
        if (TimeAttack >= 0.85f)
        {
            Away = true;
            Approximate = false;
            Attack = false;
            TimeAttack = 0;
            CanShoot = true;
        }
    }
    /// <summary>
    /// Steers toward the spawn point on each axis at 2 units per second. It has no stop condition
    /// and runs every frame that the player is beyond 40 units while approaching.
    /// </summary>
    void GoToOriginalLocation()
    {
        if (OriginalPositoion.x > gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(2, Body.velocity.y);

        }
        else
        {
            Body.velocity = new Vector2(-2, Body.velocity.y);
        }
        if (OriginalPositoion.y < gameObject.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -2);

        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 2);
        }
    }
}
