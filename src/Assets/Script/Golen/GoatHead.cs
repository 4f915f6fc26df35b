/*
 * Runs a boss that waits one second after spawning. While grounded, it keeps choosing one of three
 * attacks at random: a rock thrown toward the arena center, a series of columns pushed along the
 * floor, or spike columns closing on the player from the sides. A nonzero TimeDamage, or the
 * player standing too close, cancels the attack, removes the columns and projectile it is
 * tracking, and jumps the boss to the other half of the arena. TimeChangeP then tracks the jump
 * until it lands facing the player. TimeAttack is the shared attack clock; a value of 0 means a
 * new attack is rolled on the next eligible frame.
 */
using UnityEngine;

public class GoatHead : MonoBehaviour
{
    public Transform[] ScenaryLimits;
    public Transform Center;

    public GameObject[] OriginalColuns;
    public GameObject[] OriginalSpikeColuns;
    public GameObject[] OriginalRockProjectiles;

    float[] SpikeColunsIniP;
    bool SpikesClosed;
    bool SpikesInMovement;


    public GameObject[] Coluns;
    public  GameObject[] ColunsB;
    public GameObject Projectile;
    public float TimeAttack;
    float MaxTimeUpColun;
    float MaxTimeProjectile;
    bool SpawnedProjectile;
    bool ColunReady;
    public int AttackID;
    int LastAttackID;
    public GameObject P;
    int NProjectile;

    public bool Death;
    public float TimeDeath;
    Animator Anim;
    public float TimeDamage;
    public float TimeChangeP;
    public Transform FloorCheck;
    public bool GroundA;

    public LootSpawn LS;
    public MetalDoor MD;
    float TimeWait;

    public AudioSource ASource;
    public AudioClip[] HitSound;

    // Start is called before the first frame update
    void Start()
    {
        ASource = GetComponent<AudioSource>();

        Anim = transform.GetChild(0).GetComponent<Animator>();

        // Slot 0 holds the left spike column's start x and slot 1 the right one's.
        SpikeColunsIniP = new float[2];

        MaxTimeUpColun = 0.1f;
        P = GameObject.FindGameObjectWithTag("Player");
        MaxTimeProjectile = 1f;

        // This is a single slot for the right-hand spike column; only slot 0 of the inspector-set
        // Coluns is used.
        ColunsB = new GameObject[1];

        LS = GetComponent<LootSpawn>();
   }

    // Update is called once per frame
    void Update()
    {
        // GroundA is true when a Ground-layer collider lies between the body and FloorCheck. It
        // gates attacks, jump landing and the velocity freeze below.
        GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 <<LayerMask.NameToLayer("Ground"));

        // Only the ground check runs during the first second after spawn.
        if (TimeWait < 1f)
        {
            TimeWait = TimeWait + Time.deltaTime;
        }
        else
        {

            if (Death)
            {
                // SpecialSpawn and OpedDoor are called on every frame of the one-second death
                // sequence.
                LS.SpecialSpawn();
                MD.OpedDoor();
            

                // On the first death frame it plays HitSound[3], runs TackingDamage to clear
                // attack objects, shows the red Death animation on layer 2, stops horizontal
                // motion and sets AttackID to -10.
                if (TimeDeath == 0f)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(HitSound[3]);
                    TackingDamage();


                    Anim.SetLayerWeight(2, 1);
                    Anim.Play ("Death", 2);
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                    AttackID = -10;
                }



                TimeDeath = TimeDeath + Time.deltaTime;
                if (TimeDeath >= 1f)
                {
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().FixedCamera = false;

                    Destroy(this.gameObject);
                }
            }

            // While a hit is being handled, TackingDamage runs each frame and AttackID and
            // TimeAttack are held at 0.
            if (TimeDamage != 0f && !Death)
            {
                TackingDamage();
                AttackID = 0;
                TimeAttack = 0f;
            }

            if (TimeChangeP != 0f && !Death)
            {

                if (TimeChangeP > 0.5f)
                {
                    GetComponent<BoxCollider2D>().enabled = true;
                }

                TimeChangeP = TimeChangeP + Time.deltaTime;
                // Landing counts only after more than 1 s, so being grounded at take-off does not
                // end the jump.
                if (GroundA && TimeChangeP > 1)
                {
                    Anim.SetLayerWeight(2, 0f);

                    // The boss faces the player: x scale is 1 when the boss is right of the player
                    // and -1 otherwise.
                    if (transform.position.x > P.transform.position.x)
                    {
                        Anim.gameObject.transform.localScale = new Vector3 (1, 1, 1);
                    }
                    else
                    {
                        Anim.gameObject.transform.localScale = new Vector3(-1, 1,1);
                    }


                    TimeAttack = 0f;

                    GetComponent<BoxCollider2D>().enabled = true;
                    TimeChangeP = 0f;
                }

                if (GetComponent<Rigidbody2D>().velocity.y < -.1f)
                {
                    Anim.SetLayerWeight(2, 1);
                    Anim.Play("Falling", 2);
                }
            }


            if (P && !Death && TimeDamage == 0 && GroundA && TimeChangeP == 0)
            {
                // Each third of Random.value maps to one attack, but the previous attack is
                // skipped. For example, with LastAttackID 1 and a roll of 0.5, AttackID stays -2
                // and nothing runs. TimeAttack stays 0, so it rolls again next frame. Rolls of
                // exactly 0.33 or 0.66 also leave -2.
                if (TimeAttack == 0 )
                {
                    AttackID = -2;

                    float ID = Random.value;
                 


                    if (ID > 0.66f && LastAttackID != 2 )
                    {
                        AttackID = 2;
                    }
                    if (ID > 0.33f && ID < 0.66f && LastAttackID != 1)
                    {
                        AttackID = 1;
                    }
                    if (ID < 0.33f && LastAttackID != 0)
                    {
                        AttackID = 0;
                    }
                }

                if (AttackID == 2)
                {
                    LastAttackID = 2;

                    AttackProjectile();
                }

                if (AttackID == 1 && GroundA)
                {
                    LastAttackID = 1;
                    AttackSpikeColuns();
                }


                if (AttackID == 0)
                {
                    LastAttackID = 0;
                    AttackColun();
                }
            }

            // On the ground the body is held still on both axes.
            if (GroundA)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
        }
    }

    /// <summary>
    /// Throws one rock toward the center. After 0.5 s it spawns a rock 2 units to the center side
    /// and holds it for 0.75 s. It then launches the rock at 40 units/s and destroys it 2 s later.
    /// </summary>
    void AttackProjectile()
    {

        if (TimeAttack == 0)
        {


            if (Vector2.Distance(transform.position, P.transform.position) < 7f && Random.value < 0.5f)
            {
                // Presetting 0.1 makes TackingDamage reach its threshold at once, since 0.1 plus
                // deltaTime is at least 0.1. The boss jumps immediately with no red flash and no
                // sound, because the sound needs TimeDamage to start at 0.
                TimeDamage = 0.1f;
                TackingDamage();
                return;
            }

           
            MaxTimeProjectile = 0.5f;
        }
        TimeAttack = TimeAttack + Time.deltaTime;


        if (TimeAttack > MaxTimeProjectile && NProjectile < 1)
        {
            if (!SpawnedProjectile)
            {
                Anim.SetLayerWeight(1, 1f);
                Anim.Play("UpingRocks", 1);

                if (transform.position.x < Center.position.x)
                {
                    Projectile = Instantiate(OriginalRockProjectiles[Random.Range(0, OriginalRockProjectiles.Length)], new Vector3(transform.position.x + 2, transform.position.y, 0), transform.rotation);


                }
                else
                {
                    Projectile = Instantiate(OriginalRockProjectiles[Random.Range(0, OriginalRockProjectiles.Length)], new Vector3(transform.position.x - 2, transform.position.y, 0), transform.rotation);
                    Projectile.transform.localScale = new Vector3(-1, 1, 1);
                }


                SpawnedProjectile = true;

                Projectile.GetComponent<AcidBall>().NotSetVelocity = true;
            }

            if (TimeAttack > MaxTimeProjectile + 0.75f)
            {
                NProjectile = NProjectile + 1;
                // This tiny nonzero value stops Update from rerolling while the else branch waits
                // 0.5 s, then resets the layer and clock.
                TimeAttack = 0.0001f;
                SpawnedProjectile = false;

                if (transform.position.x > Center.position.x)
                {
                    Projectile.GetComponent<Rigidbody2D>().velocity = new Vector2(-40, 0);
                }
                else
                {
                    Projectile.GetComponent<Rigidbody2D>().velocity = new Vector2(40, 0);
                }

                Destroy(Projectile, 2f);
            }

            Anim.Play("Attack", 1);
        }
        else
        {
            if (NProjectile > 0 && TimeAttack > .5f)
            {
                Anim.SetLayerWeight(1, 0f);
                TimeAttack = 0f;
                NProjectile = 0;

            }

        }
    }

    /// <summary>
    /// If the player is within 7 units, this always cancels into the jump path. Otherwise each
    /// cycle spawns a column 2 units toward the center and 2 below, launches it at 20 units/s after
    /// 1 s, and starts the next cycle at 1.6 s.
    /// </summary>
    void AttackColun()
    {
        if (Vector2.Distance(transform.position, P.transform.position) < 7f )
        {
            TimeDamage = 0.1f;
            TackingDamage();
            return;
        }

        if (TimeAttack == 0)
        {
            Coluns[0] = null;

            Anim.SetLayerWeight(1, 1f);
            Anim.Play("UpingRocks", 1);

            if (transform.position.x > Center.position.x)
            {
                Coluns[0] = Instantiate(OriginalColuns[Random.Range(0, 3)], new Vector3(transform.position.x - 2, transform.position.y - 2f, 0), transform.rotation);
            }
            else
            {
                Coluns[0] = Instantiate(OriginalColuns[Random.Range(0, 3)], new Vector3(transform.position.x + 2, transform.position.y - 2f, 0), transform.rotation);
                Coluns[0].transform.localScale = new Vector3(-1, 1, 1);
            }


            Coluns[0].GetComponent<Colun>().Limits = new float[2];
            Coluns[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
            Coluns[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
        }
        TimeAttack = TimeAttack + Time.deltaTime;




        if (TimeAttack >= 1f && !ColunReady && Coluns[0])
        {
            if (transform.position.x > Center.position.x)
            {
                Coluns[0].GetComponent<Colun>().SetVelocity(-20f);
            }
            else
            {
                Coluns[0].GetComponent<Colun>().SetVelocity(20f);
            }
            ColunReady = true;

            Anim.SetLayerWeight(1, 0f);
        }


        // NProjectile counts follow-up columns. The first spawns at count 0; at each 1.6 s mark
        // the count rises and the method calls itself with the clock at 0, spawning columns at
        // counts 1, 2 and 3. At count 3 the block below ends the attack once the fourth column
        // launches at 1 s.
        if (TimeAttack >= 1.6f && NProjectile < 3)
        {
            TimeAttack = 0f;
            NProjectile = NProjectile + 1;
            ColunReady = false;
            Anim.SetLayerWeight(1, 0f);
            Coluns[0] = null;
            // The recursive call spawns at once and moves the clock past 0, so Update does not
            // reroll.
            AttackColun();
        }

        // Dropping the reference leaves the launched column in the scene, and clock 0 lets Update
        // choose the next attack.
        if (NProjectile >= 3 && TimeAttack >= 1f)
        {
            TimeAttack = 0f;
            NProjectile = 0;
            ColunReady = false;
            Anim.SetLayerWeight(1, 0f);
            Coluns[0] = null;


        }
    }

    /// <summary>
    /// Places spike columns 12 units left and/or right of the player, 2 below the boss, depending
    /// on how near the player is to the arena limits. After 0.5 s on the ground they start moving,
    /// and at 1.5 s the attack ends.
    /// </summary>
    void AttackSpikeColuns()
    {
        // When SpikesClosed is set, this destroys any tracked columns, clears the flags and
        // rewinds the clock instead of attacking.
        if (SpikesClosed)
        {
            TimeAttack = 0f;

            if (Coluns[0])
            {
                Coluns[0].GetComponent<Colun>().DestroyIt();
            }

            
            if (ColunsB[0])
            {
                ColunsB[0].GetComponent<Colun>().DestroyIt();
            }

            ColunReady = false;
            SpikesClosed = false;
            SpikesInMovement = false;
        }
        else
        {


            if (TimeAttack == 0)
            {
                Coluns[0] = null;
                ColunsB[0] = null;
                Anim.SetLayerWeight(1, 1f);
                Anim.Play("UpingRocks", 1);


                // When the player is at least 12 units from both limits, a column goes on each
                // side. If the left one uses prefab 0, the right one is drawn from 1–2, so both
                // are never prefab 0.
                if (P.transform.position.x > ScenaryLimits[0].position.x + 12f)
                {
                    if (P.transform.position.x < ScenaryLimits[1].position.x-12f)
                    {
                        int i = Random.Range(0, 3);
                        Coluns[0] = Instantiate(OriginalSpikeColuns[i], new Vector3(P.transform.position.x -12f, transform.position.y - 2f, 0), transform.rotation);

                        if (i == 0)
                        {
                            ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x +12f, transform.position.y - 2f, 0), transform.rotation);
                        }
                        else
                        {
                            ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(0, 3)], new Vector3(P.transform.position.x + 12f, transform.position.y - 2f, 0), transform.rotation);
                        }

                        ColunsB[0].transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
               
                
                // Near the left limit only a mirrored right column is used; near the right limit
                // only a left one.
                if (P.transform.position.x < ScenaryLimits[0].position.x + 12f)
                {
                    ColunsB[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x + 12f, transform.position.y - 2f, 0), transform.rotation);
                    ColunsB[0].transform.localScale = new Vector3(-1, 1, 1);
                    Coluns[0] = null;
                }
                
                if (P.transform.position.x > ScenaryLimits[1].position.x - 12f)
                {
                    ColunsB[0] = null;
                    Coluns[0] = Instantiate(OriginalSpikeColuns[Random.Range(1, 3)], new Vector3(P.transform.position.x - 12f, transform.position.y - 2f, 0), transform.rotation);
                }


                if (Coluns[0])
                {
                    SpikeColunsIniP[0] = Coluns[0].transform.position.x;

                    Coluns[0].GetComponent<Colun>().Limits = new float[2];
                    Coluns[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
                    Coluns[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
                }

                if (ColunsB[0])
                {
                    SpikeColunsIniP[1] = ColunsB[0].transform.position.x;
                    ColunsB[0].GetComponent<Colun>().Limits = new float[2];
                    ColunsB[0].GetComponent<Colun>().Limits[0] = ScenaryLimits[0].position.x;
                    ColunsB[0].GetComponent<Colun>().Limits[1] = ScenaryLimits[1].position.x;
                }
            }



            TimeAttack = TimeAttack + Time.deltaTime;


            // A lone column moves 15 units/s toward the player. A pair move 7.5 units/s each,
            // closing their 24-unit gap at a combined 15 units/s. SpikesInMovement makes this
            // happen once.
            if (TimeAttack > 0.5f && !SpikesInMovement && GroundA)
            {
                if (Coluns[0] && !ColunsB[0])
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(15f);
                }

                
                if (!Coluns[0] && ColunsB[0])
                {
                    ColunsB[0].GetComponent<Colun>().SetVelocity(-15f);
                }
                
                if (Coluns[0] && ColunsB[0])
                {
                    Coluns[0].GetComponent<Colun>().SetVelocity(7.5f);
                    ColunsB[0].GetComponent<Colun>().SetVelocity(-7.5f);
                }

                SpikesInMovement = true;
            }

            // The references are dropped without destroying the columns, so a later TackingDamage
            // no longer removes them.
            if (TimeAttack > 1.5f)
            {
                Coluns[0] = null;
                ColunsB[0] = null;
                TimeAttack = 0f;
                SpikesInMovement = false;
            }
        }

    }





    /// <summary>
    /// Raises Coluns[0] at 75 units/s while it is below y -99.21. It then snaps it to -99.21, marks
    /// it ready and plays Attack on layer 1. Coluns[0] must be set.
    /// </summary>
    void UpColun()
    {
        if (Coluns[0].transform.position.y < -99.21f)
        {
            Coluns[0].transform.position = new Vector3(Coluns[0].transform.position.x, Coluns[0].transform.position.y + 75f * Time.deltaTime, 0);
        }
        if (Coluns[0].transform.position.y > -99.21f && !ColunReady)
        {
            Coluns[0].transform.position = new Vector3(Coluns[0].transform.position.x, -99.21f, 0);
            ColunReady = true;

            Anim.SetLayerWeight(1, 1);
            Anim.Play("Attack", 1);
        }
    }

    /// <summary>
    /// Runs each frame while TimeDamage is nonzero. A random clip among the first three plays only
    /// when TimeDamage starts at 0. The sprite is red for the first 0.1 s, then ChangePosition runs
    /// and the tint and TimeDamage reset.
    /// </summary>
    void TackingDamage()
    {

        if (TimeDamage == 0f)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(HitSound[Random.Range(0, 3)]);
        }


        TimeDamage = TimeDamage + Time.deltaTime;

        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);
        }

        if (TimeDamage >= 0.1f)
        {
            ChangePosition();

            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }




        // Every call destroys the tracked columns and projectile and clears all attack state;
        // AttackID -1 matches no attack branch.
        if (Coluns[0])
        {
            Coluns[0].GetComponent<Colun>().DestroyIt();
        }
        if (ColunsB[0])
        {
            ColunsB[0].GetComponent<Colun>().DestroyIt();
        }
        Coluns[0] = null;
        ColunsB[0] = null;



        TimeAttack = 0f;
        AttackID = -1;

        ColunReady = false;

        SpikesClosed = false;

        NProjectile = 0;
        SpawnedProjectile = false;

        if (Projectile)
        {
            Destroy(Projectile);
        }
    }

    /// <summary>
    /// Only when grounded, this pushes the boss toward the opposite half. For example, limits at x
    /// 0 and 40 give a midpoint of 20, so a boss at x 25 gets force (-1800, 2300). Its collider
    /// stays off until Update re-enables it after 0.5 s.
    /// </summary>
    void ChangePosition()
    {
        if (GroundA)
        {
            TimeChangeP = 0.0001f;

            if (transform.position.x > ScenaryLimits[0].position.x + ((ScenaryLimits[1].position.x - ScenaryLimits[0].position.x) / 2f))
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().AddForce(new Vector2 (-1800, 2300));
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<Rigidbody2D>().AddForce(new Vector2(1800, 2300));
            }

            Anim.SetLayerWeight(2, 1);
            Anim.Play("Jumping", 2);
        }

    }



}
