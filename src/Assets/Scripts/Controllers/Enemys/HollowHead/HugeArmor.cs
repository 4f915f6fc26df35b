/*
 * Runs a grounded enemy that idles for one second after spawning, then keeps choosing among
 * walking, a close strike, a jumping slam and a lever-grab move, with hit and death reactions on
 * top. Update drives everything. It advances the hit timer and handles death. When TimeBehaviour
 * is zero and the body is grounded, it rolls a new Action. Each action method uses TimeBehaviour
 * as its own phase clock and sets it back to zero when finished, which is what lets Update roll
 * again. LastAction blocks an immediate repeat, and OtherAttacks counts strikes so the lever move
 * can only be picked after more than four.
 */
using UnityEngine;

public class HugeArmor : MonoBehaviour
{
    public bool Death;
    public float TimeDeath;
    /// <summary>
    /// Hit timer. Zero means no hit reaction; TackingDamage treats exactly 0.00001 as the first
    /// frame of a hit and clears the timer after one second.
    /// </summary>
    public float TimeDamage;
    Rigidbody2D Body;

    public BoxCollider2D ColliderAttack;
    public BoxCollider2D ColliderEyes;

    public Animator Anim;

    /// <summary>
    /// Current behaviour: 0 idle, 1 walk, 2 AttackA, 3 AttackB, 4 lever move; -1 runs nothing.
    /// </summary>
    public int Action;
    public int LastAction;

    /// <summary>
    /// Phase clock shared by all actions; zero marks the start of an action and lets Update pick
    /// the next one.
    /// </summary>
    public float TimeBehaviour;

    public int Direction;

    public GameObject P;
    bool PlayerPresence;

    Transform RotationCenter;
    Quaternion Rotacao;

    public GameObject Lever;
    /// <summary>
    /// Strikes since the last lever move; Action 4 is only rolled once this exceeds 4, and
    /// AttackLever resets it to 0.
    /// </summary>
    public int OtherAttacks;

    public bool GroundA;
    float TempoGroundAttack;
    /// <summary>
    /// Phase of AttackA: 0 before the leap, 1 airborne, 2 after the landing strike.
    /// </summary>
    int AirAttackK;

    public Transform FloorCheck;
    public Transform Hand;

    public MetalDoor DoorToOpen;

    public AudioSource ASource;
    public AudioClip[] HitSounds;

    /// <summary>
    /// Seconds since spawn; until it passes 1 the enemy only idles.
    /// </summary>
    float TimeWait;

    void Start()
    {
        P = GameObject.FindGameObjectWithTag("Player");
        Anim = transform.GetChild(0).GetComponent<Animator>();
        Body = transform.GetComponent<Rigidbody2D>();
        ColliderAttack.enabled = false;
        LookToPlayerDirection();
        ASource = GetComponent<AudioSource>();

        Action = -1;
    }
    private void Update()
    {
        // Grounded when the segment from the body to FloorCheck crosses a collider on the Ground
        // layer; most actions wait on this before starting or ending.
        GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));


        if (TimeWait > 1)
        {
            // Runs before the behaviour roll, so a hit that zeroes TimeBehaviour lets a new action
            // be rolled in the same frame if grounded.
            if (TimeDamage != 0)
            {
                TackingDamage();
            }

            if (Death)
            {
                // Called on every frame while Death is set, not just once.
                DoorToOpen.OpedDoor();

                // TimeDeath is zero only on the first death frame, so the sound, red tint,
                // one-second delayed destroy and loot spawn happen once; HitSounds needs at least
                // four clips here.
                if (TimeDeath == 0)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(HitSounds[3]);
                    Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 0, 0);
                    Action = -1;
                    Destroy(gameObject, 1);
                    GetComponent<LootSpawn>().SpecialSpawn();
                }
                TimeDeath += Time.deltaTime;
            }


            if (!Death)
            {
                if (TimeBehaviour == 0 && GroundA)
                {
                    Action = -1;

                    // Each quarter of K maps to one action. A roll exactly on a boundary, a repeat
                    // of LastAction, or the lever pick before OtherAttacks exceeds 4 leaves Action
                    // at -1. TimeBehaviour then stays zero, so the roll repeats next frame.
                    // Example: K = 0.6 with LastAction 3 gives -1 and a re-roll.
                    float K = Random.value;

                    if (K < 0.25f && LastAction != 1)
                    {
                        Action = 1;
                    }
                    if (K > 0.25f && K < 0.5f && LastAction != 2)
                    {
                        Action = 2;
                    }
                    if (K > 0.50f && K < 0.75f && LastAction != 3)
                    {
                        Action = 3;
                    }
                    if (K > 0.75f && LastAction != 4 && OtherAttacks > 4)
                    {
                        Action = 4;
                    }
                }
                // Action 0 is only set during the warm-up. After it ends, Idle keeps running until
                // its half-second reset zeroes TimeBehaviour, which lets the first real action be
                // rolled.
                if (Action == 0)
                {
                    LastAction = 0;
                    Idle();
                }
                if (Action == 1)
                {
                    LastAction = 1;
                    Walk();
                }
                if (Action == 2)
                {
                    LastAction = 2;
                    AttackA();
                }
                if (Action == 3)
                {
                    LastAction = 3;
                    AttackB();
                }
                if (Action == 4)
                {
                    LastAction = 4;
                    AttackLever();
                }
            }
        }

        else
        {
           
            // Warm-up: idle in place; LastAction 0 lets any action be rolled afterwards.
            TimeWait += Time.deltaTime;
            Action = 0;
            LastAction = 0;
            Idle();
        }
    }

    /// <summary>
    /// Stays true once the player has touched any trigger on this object; it is cleared only when
    /// AttackA or AttackB ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            PlayerPresence = true;
        }
    }
    void Idle()
    {
        // Restarts the idle clip every half second while grounded, resetting TimeBehaviour to zero
        // each time.
        if (TimeBehaviour == 0)
        {
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0);
        }
        Body.velocity = new Vector2(0, Body.velocity.y);
        TimeBehaviour += Time.deltaTime;
        if (TimeBehaviour > .5f && GroundA)
        {
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0);
            TimeBehaviour = 0;
        }
    }
    void Walk()
    {
        if (TimeBehaviour == 0)
        {
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Walk", 0, 0);
        }

        LookToPlayerDirection();
        // Scale x is 1 when the player is to the left, giving a speed of -4 (leftward); -1 gives
        // +4. Facing is refreshed every frame.
        Body.velocity = new Vector2(-4 * Anim.transform.localScale.x, Body.velocity.y);
        TimeBehaviour += Time.deltaTime;

        // Ends after three seconds, or sooner when PlayerPresence is set and the body is grounded,
        // then chains straight into AttackB in the same frame.
        if (TimeBehaviour > 3 || PlayerPresence && GroundA)
        {
            Anim.Play("Idle", 0, 0);
            TimeBehaviour = 0;
            Action = 3;
            AttackB();
        }
    }
    void AttackA()
    {
        // Timeline on TimeBehaviour: starts at 0 when grounded, leaps at 0.5, strikes on landing
        // from 0.85, keeps the hitbox live for 0.35 s after that strike, and resets at 2.
        if (TimeBehaviour == 0 && GroundA)
        {
            OtherAttacks++;
            LookToPlayerDirection();
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetLayerWeight(1, 1);
            Anim.Play("AttackAJump", 1, 0);
        }
        if (TimeBehaviour >= .5f && AirAttackK == 0)
        {
            AirAttackK++;
            // Horizontal speed equals the distance to the player, signed toward them. With the
            // player 10 units to the left and Direction 1, the speed is -10, with 40 upward.
            Body.velocity = new Vector2(Vector2.Distance(transform.position, P.transform.position)*-Direction, 40);
        }
        // The landing strike waits for ground contact; while airborne this check repeats each
        // frame until the two-second reset.
        if (TimeBehaviour >= .85f && AirAttackK == 1 && GroundA)
        {
            AirAttackK++;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("AttackAGround", 1, 0);
            Body.velocity = new Vector2(0, Body.velocity.y);
            ColliderAttack.enabled = true;
            TempoGroundAttack = TimeBehaviour;
        }
        if (ColliderAttack.enabled == true && TimeBehaviour >= TempoGroundAttack + .35f)
        {
            ColliderAttack.enabled = false;
        }
        TimeBehaviour += Time.deltaTime;
        // Clears the phase fields so the next AttackA starts from the leap again.
        if (TimeBehaviour > 2)
        {
            TempoGroundAttack = 0;
            AirAttackK = 0;
            PlayerPresence = false;
            ColliderAttack.enabled = false;
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0);
            TimeBehaviour = 0;
        }
    }
    void AttackB()
    {
        if (TimeBehaviour == 0 && GroundA)
        {
            OtherAttacks++;
            LookToPlayerDirection();
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetLayerWeight(1, 1);
            Anim.Play("AttackB", 1, 0);
        }
        // The hitbox is live from 0.5 s until the end at 1 s. The clock only advances while
        // grounded, so an airborne start pauses the strike.
        if (TimeBehaviour >= .5f)
        {
            ColliderAttack.enabled = true;
        }
        if (GroundA)
        {
            TimeBehaviour += Time.deltaTime;
        }
        if (TimeBehaviour > 1)
        {
            PlayerPresence = false;
            ColliderAttack.enabled = false;
            Anim.SetLayerWeight(1, 0);
            Anim.Play("Idle", 0, 0);
            TimeBehaviour = 0;
        }
    }
    void AttackLever()
    {
        // Timeline: aims and pushes from 0.35 to 2 s. A grab happens whenever the hand gets within
        // 2 units before 5 s, which jumps the clock to 5. It then hangs with velocity zeroed until
        // 7.5 s, with the saw on from 5.5. At 8 s gravity returns, and the clock resets once
        // grounded.
        if (TimeBehaviour == 0)
        {
            OtherAttacks = 0;
            LookToPlayerDirection();          
            RotationCenter = transform.Find("RotationCenter");            
            Anim.SetLayerWeight(1, 1);
            Anim.Play("JumpingToLever", 1, 0);
        }
        if (TimeBehaviour >= .35f && TimeBehaviour < 2)
        { 
            // Aims two units below the lever. Velocity is zeroed before each push so speed stays
            // steady rather than accumulating across frames.
            float Angulo = Mathf.Atan2((Lever.transform.position.y-2)- transform.position.y, Lever.transform.position.x - transform.position.x) * Mathf.Rad2Deg;
            Rotacao = Quaternion.Euler(0, 0, Angulo);
            RotationCenter.rotation = Rotacao;
            Body.velocity = new Vector2(0, 0);
            Body.AddForce(RotationCenter.transform.right * 1600);
        }
        if(Vector2.Distance(Lever.transform.position, Hand.position)<2 &&TimeBehaviour< 5)
        {
            Body.velocity = new Vector2(0, 0);
            print("ta perto"); 
            // Temporarily parents the body to the hand, so moving the hand onto the lever drags
            // the body by the same offset, then restores both parents. The hand ends exactly on
            // the lever.
            Hand.parent = null;    
            gameObject.transform.parent = Hand;
            Hand.position = new Vector3(Lever.transform.position.x, Lever.transform.position.y, 0);
            gameObject.transform.parent = null;
            Hand.parent = Anim.transform;
            Body.gravityScale = 0;
            // Jumping to 5 both starts the hang phase and stops this grab check from firing again.
            TimeBehaviour = 5;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("GrablingLever", 1, 0);

        }
        if(TimeBehaviour>= 5 && TimeBehaviour < 7.5f)
        {
            if (TimeBehaviour >= 5.5f)
            {
                GetComponent<HASawManager>().EnableSaw = true;
            }

            Body.velocity = new Vector2(0, 0);
            Body.velocity = new Vector2(0, 0);
        }
        TimeBehaviour += Time.deltaTime;

        // The saw turns off from 7.5 s; the body still hangs until 8.
        if(TimeBehaviour >= 7.5f && GetComponent<HASawManager>().EnableSaw == true)
        {
            GetComponent<HASawManager>().EnableSaw = false;

        }






        if (TimeBehaviour >= 8)
        {
            Body.gravityScale = 10;
            Anim.SetLayerWeight(1, 1);
            // Resumes the jump clip partway through, at normalized time 0.55, while falling.
            Anim.Play("JumpingToLever", 1, .55f);
            if (GroundA)
            {
                TimeBehaviour = 0;
            }
        }

    }
    void LookToPlayerDirection()
    {
        // Sets scale 1 and Direction 1 when the player is to the left, otherwise -1 for both. Does
        // nothing if no player was found.
        if (P)
        {
            if (P.transform.position.x < transform.position.x)
            {
                Anim.transform.localScale = new Vector3(1, 1, 1);
                Direction = 1;
            }
            else
            {
                Anim.transform.localScale = new Vector3(-1, 1, 1);
                Direction = -1;
            }
        }
    }
    void TackingDamage()
    {
        // Only a TimeDamage of exactly 0.00001 runs this first-hit block. It plays one of
        // HitSounds 0–2 (the int Random.Range excludes 3), aborts the current action and the saw,
        // restores gravity to 10, and plays Damage on layer 2.
        if (TimeDamage == .00001f)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(HitSounds[Random.Range(0, 3)]);
            Action = -1;

            TempoGroundAttack = 0;
            AirAttackK = 0;
            TimeBehaviour = 0;
            Body.gravityScale = 10;
            ColliderAttack.enabled = false;
            GetComponent<HASawManager>().EnableSaw = false;

            Anim.SetLayerWeight(2, 1);
            Anim.Play("Damage", 2, 0);
            Body.velocity = new Vector2(0, Body.velocity.y);
        }


        TimeDamage += Time.deltaTime;
        // After one second the damage layer is faded out and the enemy turns to face the player.
        if (TimeDamage > 1)
        {
            LookToPlayerDirection();
            Anim.SetLayerWeight(2, 0);
            TimeDamage = 0;
        }
    }
}
