/*
 * Runs a flying boss through a repeating loop of phases: idle, a spinning eight-way volley, a
 * falling sweep that drops bullets, and aimed shots at the player. Update turns the integer
 * Behavior into one phase flag, and FixedUpdate carries out whichever flag is raised, moving the
 * Rigidbody2D and spawning Bullet copies. Each phase ends by clearing its flag, setting Behavior
 * to -1 and calling Teleport with the next phase; Update then keeps calling Teleport until it
 * writes that phase into Behavior. Death and TimeDamage are never raised inside this class; when
 * set, they drive a death flash and a red hit tint.
 */
using UnityEngine;

public class Witcher : MonoBehaviour
{
    private Rigidbody2D Body;
    public Animator Anim;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    private bool GroundA;
    private bool GroundB;
    public Transform CircleSPGroup;
    public Transform[] CircleShootPoint;
    public Transform ShootDownPoint;
    public GameObject Bullet;
    public bool RainShoot;
    [HideInInspector]
    public bool NearGrond;


    /// <summary>
    /// Phase selector read by Update: 0 idle, 1 circle volleys, 2 rain sweep, 3 aimed shots. It is
    /// -1 while a teleport runs, so no flag is raised during that time.
    /// </summary>
    private int Behavior;

    private bool Idle;
    private bool CircleShoot;
    private bool DirectionalShoot;
    [HideInInspector]
    public int Direction;



    private float TimeIdle;

    private float TimeCircleShoot;

    private float TimeRainShoot;
    private float TimeDirectionalShoot;

    private float TimeTeleport;
    private float TimeFlutuate;
    private float TimeTransform;

    [HideInInspector]
    public float TimeDamage;
    /// <summary>
    /// Counts volleys or rain ticks in the current phase, and 0 also marks that the setup step of
    /// the rain or aimed phase has not finished yet.
    /// </summary>
    private int NShoot;
    /// <summary>
    /// Counts every rain tick over the whole sweep and ends it, while NShoot keeps wrapping around.
    /// </summary>
    private int NShootB;
    private int i;
    private int FlutuateDirection;
    private int NexBehavior;
    private int NextLocation;
    private Quaternion Rotacao;

    public GameObject P;
    public Transform[] Locations;
    public GameObject TeleportEffect;
    public GameObject TransformEffect;
    public Material NormalMaterial;
    public Material WhiteMaterial;

    public AudioSource ASource;

    public AudioClip[] SoundHit;
    public MetalDoor DoorToOpen;


    public Witcher()
    {
    }

    void Start()
    {
        Body = GetComponent<Rigidbody2D>();
        Behavior = 0;
        P = GameObject.Find("Player");
        Anim = GetComponentInChildren<Animator>();
        FlutuateDirection = 1;
        NormalMaterial = GetComponentInChildren<SpriteRenderer>().material;
        ASource =GetComponent<AudioSource>();
    }

    void Update()
    {
        // Runs every frame once Death is set. The body child is hidden, and all phase flags are
        // cleared after the flash code, so FixedUpdate stops attacking.
        if (Death)
        {

            transform.Find("Sprites/Body").gameObject.SetActive(false);




            if (Death)
            {
                // TimeTransform is still exactly 0 only on the first death frame, so SoundHit[3]
                // plays once. TackingDamage only picks indexes 0 to 2, so SoundHit needs at least
                // four clips.
                if (TimeTransform==0 )
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(SoundHit[3]);
                }
                TimeTransform += Time.deltaTime;
                Anim.SetInteger("Attack", 1);
                Anim.SetLayerWeight(1, 1);
                Anim.SetLayerWeight(2, 0);
                // After one second the sprite turns white for good, and a TransformEffect is
                // spawned with this object as FirstForm. Once the material is WhiteMaterial the
                // equality check fails, so the effect is spawned at most once.
                if (TimeTransform > 1)
                {
                    if (transform.Find("Sprites").GetComponent<SpriteRenderer>().material == NormalMaterial)
                    {
                        transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
                        GameObject Trans = Instantiate(TransformEffect, this.transform.position, this.transform.rotation);
                        Trans.GetComponent<TransformationEffect>().i = 0;
                        Trans.GetComponent<TransformationEffect>().FirstForm = this.gameObject;
                    }
                }
                else if (TimeTransform > 0f && TimeTransform < .1f ||
                    (TimeTransform > .2 && TimeTransform < .3f) ||
                    (TimeTransform > .4 && TimeTransform < .5f )||
                    (TimeTransform >.6  && TimeTransform <.7f) ||
                    (TimeTransform > .8 && TimeTransform < .9f))

                {

                    // There are five 0.1 s white windows in the first 0.9 s, each followed by 0.1
                    // s of NormalMaterial from the else branch, which gives a blink before the
                    // final change.
                    transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;

                }
                else
                {
                    transform.Find("Sprites").GetComponent<SpriteRenderer>().material = NormalMaterial;
                }
            }

            Idle = false;
            CircleShoot = false;
         
            RainShoot = false;
            DirectionalShoot = false;
            Body.velocity = new Vector2(0, 0);
        }
        else
        {
            // A positive TimeDamage means a hit tint is running. TackingDamage advances it until
            // it drops back to 0.
            if (TimeDamage > 0)
            {
                TackingDamage();
            }


            // FixedUpdate makes the first Teleport call, which moves the timer above zero. From
            // then on the call is repeated here every frame with the stored values, so a location
            // drawn at random stays the same for the whole teleport.
            if (TimeTeleport > 0)
            {
                Teleport(NexBehavior, NextLocation);
            }

            // Flags are only raised here. Each phase in FixedUpdate lowers its own flag when it
            // ends.
            if (Behavior == 0)
            {
                Idle = true;
            }
            if (Behavior == 1)
            {
                CircleShoot = true;
            }
            if (Behavior == 2)
            {
                RainShoot = true;
            }

            if (Behavior == 3)
            {
                DirectionalShoot = true;
            }



        }
    }
    void FixedUpdate()
    {
        if (Idle)
        {

            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(3, 0);
            TimeIdle += Time.deltaTime;
            if (NearGrond == true)
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, 500 *
                // 0.02 gives a lift of 10 units/s away from the ground.
                Body.velocity = new Vector2(0, 500 * Time.deltaTime);
            }
            else
            {
                Flutuate();
            }

            // After one second idle, the boss hands off to the circle volleys at a random
            // location.
            if (TimeIdle > 1)
            {
                TimeIdle = 0;
                Idle = false;
                Behavior = -1;
                Teleport(1, -1);
            }
        }

        //Circle Shoot

        if (CircleShoot)
        {

            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(3, 1);
            if (NearGrond == true)
            {
                Body.velocity = new Vector2(0, 500 * Time.deltaTime);
            }
            else
            {
                Flutuate();
            }

            // The shoot point group spins at 250 degrees/s, so each volley of eight leaves at a
            // different angle.
            CircleSPGroup.Rotate(0, 0, 250 * Time.deltaTime);
 
            TimeCircleShoot += Time.deltaTime;
            // One volley fires every 0.75 s. After six volleys (about 4.5 s), the boss teleports
            // to the rain sweep at one of Locations 0 to 3.
            if (TimeCircleShoot > 0.75f)
            {
                TimeCircleShoot = 0;
                NShoot++;
                for (i = 0; i < 8; i++)
                {
                    CircleSPGroup.localScale = new Vector3(transform.localScale.x, 1, 1);
                    GameObject bullet = Instantiate(Bullet, CircleShootPoint[i].transform.position, CircleShootPoint[i].transform.rotation);
                    // Bullets take the negated scale of the Sprites child, so they face opposite
                    // to it.
                    bullet.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                }
            }

            if (NShoot >= 6)
            {
                TimeCircleShoot = 0;
                Behavior = 0;//Idle
                CircleShoot = false;
                NShoot = 0;
                //RainShoot
                Behavior = -1;
                Teleport(2, Random.Range(0, 4));
            }

        }

        //Rain Shoot
        if (RainShoot)
        {

            Anim.SetLayerWeight(1, 1);
            Anim.SetLayerWeight(2, 0);
            Anim.SetLayerWeight(3, 0);

            // For the first half second the boss hovers with gravity off. Then gravity is set to
            // 10 so it drops, and NShoot 1 marks the falling part.
            if (NShoot == 0)
            {
                Body.velocity = new Vector2(0, 0);
                Body.gravityScale = 0;
                TimeRainShoot += Time.deltaTime;
                if (TimeRainShoot > 0.5f)
                {
                    Body.gravityScale = 10;
                    TimeRainShoot = 0;
                    NShoot++;
                }
            }
            else
            {
              
                if ( NearGrond == true)
                {
                    Body.velocity = new Vector2(0, 500 * Time.deltaTime);
                }

                // Below y -88, a small upward velocity stops the boss from sinking further. The
                // aimed phase uses the same guard.
                if (transform.position.y < -88)
                {
                    Body.velocity = new Vector2(Body.velocity.x, (100 * Time.deltaTime));
                }



                // The boss drifts sideways in the direction of transform.localScale.x, at 600 *
                // 0.02 = 12 units/s with a 0.02 s step.
                Body.velocity = new Vector2(600 * Time.deltaTime * transform.localScale.x, Body.velocity.y);
                if (!NearGrond)
                {
                    // Counting doubled time against 0.3 gives one tick every 0.15 s while the boss
                    // is off the ground. NShoot goes 2 to 9 and then wraps to 1, and a bullet
                    // leaves only at 2 to 5, so four shots and four silent ticks repeat.
                    TimeRainShoot += Time.deltaTime * 2;
                
                    if (TimeRainShoot >0.3f)
                    {
                        TimeRainShoot = 0;
                        NShoot++;
                        NShootB++;
                        if (NShoot < 6)
                        {
                            GameObject bullet = Instantiate(Bullet, ShootDownPoint.transform.position, ShootDownPoint.transform.localRotation);
                            bullet.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                        }
                        if (NShoot > 8)
                        {
                            NShoot = 1;
                        }
                    }
                }
                // NShootB counts every tick, so the sweep ends after 31 ticks (about 4.65 s in the
                // air) and teleports to the aimed phase.
                if (NShootB > 30)
                {
                    Behavior = -1;
                    NShootB = 0;
                    NShoot = 0;
                    RainShoot = false;

                    Teleport(3,-1);
                }
            }
        }

        if (DirectionalShoot == true)
        {


            Anim.SetLayerWeight(1, 0);
            Anim.SetLayerWeight(2, 1);
            Anim.SetLayerWeight(3, 0);
      
            if (transform.position.y < -88)
            {
                Body.velocity = new Vector2(Body.velocity.x, (100 * Time.deltaTime));
            }
            Flutuate();
         

            // Setup step: for 0.5 s the boss faces the player (scale x 1 when the player is to the
            // left, -1 when to the right). Then NShoot 1 starts the aiming.
            if (NShoot == 0)
            {
           

                if (P.transform.position.x < gameObject.transform.position.x)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }

                TimeDirectionalShoot = TimeDirectionalShoot + Time.deltaTime;
                if (TimeDirectionalShoot>0.5f)
                {
                    NShoot++;
                    TimeDirectionalShoot = 0;
                }


            }
            else if (NearGrond == false)
            {
                // This is the angle in degrees from the shoot point group to the player, turned by
                // 180. Quaternion.Slerp clamps its factor of 40 to 1, so the group snaps to the
                // target on each step.
                float angle = Mathf.Atan2(P.transform.position.y - CircleSPGroup.transform.position.y, P.transform.position.x - CircleSPGroup.transform.position.x) * Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, angle - 180);
                CircleSPGroup.transform.rotation = Quaternion.Slerp(CircleSPGroup.transform.rotation, Rotacao, 40.0f);

              

                TimeDirectionalShoot = TimeDirectionalShoot + Time.deltaTime;
                
                // A shot fires every 0.25 s while NShoot is 1 to 4, which gives four aimed shots.
                // Facing is refreshed during the 0.24 to 0.25 s window before each one.
                if (TimeDirectionalShoot > 0.24f && NShoot<=4)
                {
                    if (P.transform.position.x <  gameObject.transform.position.x)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
 
                    if (TimeDirectionalShoot > 0.25f)
                    {
                        TimeDirectionalShoot = 0;
                        NShoot++;
                        GameObject bullet = Instantiate(Bullet, CircleSPGroup.transform.position, CircleSPGroup.transform.rotation);
                        bullet.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    }
                }
                // TimeDirectionalShoot keeps growing after the fourth shot. The phase therefore
                // waits one more second, resets the group's rotation and teleports back to idle.
                if (NShoot >4 && TimeDirectionalShoot>=1)
                {
                    TimeDirectionalShoot = 0;
                    CircleSPGroup.transform.eulerAngles = new Vector3(0, 0, 0);
                    NShoot = 0;
                    Behavior = -1;
                    DirectionalShoot = false;
                    Teleport(0, -1);
                }
            }
        }
    }

    /// <summary>
    /// Teleports in two stages. The first call spawns a TeleportEffect and stops all motion. After
    /// 0.5 s the collider and sprite turn off and the boss jumps to Locations[NextLocation]. After
    /// another 0.5 s it reappears with gravity 1, spawns a silent effect and sets Behavior to NB.
    /// An NL of -1 draws Random.Range(0, 10), so Locations needs ten entries.
    /// </summary>
    public void Teleport(int  NB, int NL )
    {

        Anim.SetLayerWeight(1, 0);
        Anim.SetLayerWeight(2, 0);
        Anim.SetLayerWeight(3, 0);

        Body.velocity = new Vector2(0, 0);
        Body.gravityScale = 0;

        NexBehavior = NB;
        NextLocation = NL;
        if (NextLocation == -1)
        {
            NextLocation = Random.Range(0, 10);
        }

        if (TimeTeleport == 0)
        {         
          GameObject effect=  Instantiate(TeleportEffect, this.transform.position, this.transform.rotation);
        }

        TimeTeleport += Time.deltaTime;
        if (TimeTeleport > 0.5f && transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled)
        {
            // Setting 0.001 instead of 0 keeps the timer positive, so Update keeps calling this
            // method and the start effect is not spawned again. The disabled collider marks the
            // second half.
            TimeTeleport = 0.001f;
            transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled = false;
            transform.Find("Sprites").GetComponent<SpriteRenderer>().enabled = false;
            transform.position = Locations[NextLocation].transform.position;
        }
        if (TimeTeleport > 0.5f && !transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled)
        {
            TimeTeleport = 0;
            transform.Find("Sprites").GetComponent<SpriteRenderer>().enabled = true ;
            transform.Find("Sprites/Body").GetComponent<BoxCollider2D>().enabled = true;

            Behavior = NexBehavior;
            Body.gravityScale = 1;
            GameObject effect = Instantiate(TeleportEffect, this.transform.position, this.transform.rotation);
            effect.GetComponent<AudioSource>().enabled = false;
        }
    }






    /// <summary>
    /// Makes the boss bob up and down. The direction flips every second, and the vertical speed is
    /// 50 times the step, for example 1 unit/s at 0.02 s. Near the ground, the downward half is
    /// skipped.
    /// </summary>
    private void Flutuate()
    {
        TimeFlutuate += Time.deltaTime;
        if (TimeFlutuate > 1)
        {
            TimeFlutuate = 0;
            FlutuateDirection = -FlutuateDirection;
        }

        if (NearGrond == false || (NearGrond == true && FlutuateDirection > 0))
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, Time.deltaTime * FlutuateDirection * 50);//Flutuação 
        }

    }

    private void TackingDamage()
    {

        // The sound plays only when TimeDamage holds exactly 0.00001f, which is before this method
        // adds its first frame of time. After that the value no longer matches.
        if (TimeDamage == 0.00001f)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(SoundHit[Random.Range(0, 3)]);
        }

        TimeDamage += Time.deltaTime;

        if (TimeDamage >=0.0f && TimeDamage<0.1f)
        {
          
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0,1);
            
        }


        // After 0.1 s the tint goes back to white and TimeDamage returns to 0, which ends the
        // calls from Update.
        if (TimeDamage >= 0.1f)
        {
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }

    }
}
