/*
 * Drives a ground boss that walks back and forth until the player stays in its trigger, then runs
 * one of three timed attacks: a melee swing, a single magic ball, or volleys of magic balls aimed
 * both ways. Update reads the floor checks, picks walking or attacking, runs the hit tint and
 * plays the death sequence. FixedUpdate moves the body and steps the chosen attack on TimeAttack.
 * Every attack ends by clearing PlayerPresence and zeroing TimeAttack, which hands control back to
 * walking.
 */
using UnityEngine;

public class WarriorBoss : MonoBehaviour
{
    public int Lv;
    public bool Stoped;
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA;
    private bool GroundB;
    [HideInInspector]
    public bool Walk;
    private bool Attack;
    [HideInInspector]
    public bool Death;
    private GameObject Player;
    public GameObject ColliderAttack;
    public GameObject Burst;
    public GameObject MagicBall;
    private bool PlayerPresence;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    private float TimeAttack;
    private float TimeWalk;
    private int Direction;
    public int InitialDirection;
    /// <summary>
    /// Attack chosen for this round: 0 is melee, 1 is a single magic ball, 2 is volleys of six
    /// balls.
    /// </summary>
    private int AttackAtual;
    private int NShoot;
    [HideInInspector]
    public GameObject DownShootPoint;
    public Transform Attack03;

    public float MaxFrozedTime;
    public bool Frozed;

    public float TimeDeath;
    public float TimeDamage;
    public int NDamage;

    public GameObject TransformationEffect;
    // Use this for initialization
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        ColliderAttack.SetActive(false);
        DownShootPoint = transform.Find("Sprites/DownShootPoint").gameObject;
        Attack03 = transform.Find("Sprites/Attack03");

        // An InitialDirection of 0 starts the boss walking right with its sprite child flipped.
        // Any other value starts it walking left. Stoped overrides this to face left.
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


        if (Stoped == true)
        {
            Direction = -1;
            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {

        //Grounded
        if (Physics2D.Linecast(transform.position, FloorCheck.position,1 << LayerMask.NameToLayer("Ground")) ||
            Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            // A hit on the Ground or EnemyWall layer between the body and FloorCheck sets GroundA.
            // While walking, GroundA turns the boss to the right and GroundB turns it to the left.
            GroundA = true;
        }
        else
        {
            GroundA = false;
        }


        if (Physics2D.Linecast(transform.position, FloorCheck2.position,1 << LayerMask.NameToLayer("Ground")) ||
            Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }
        //*******

        if (TimeDamage != 0 && Death == false)
        {
            // TimeDamage is kept non-zero while a tint runs, so this call repeats each frame until
            // TackingDamage zeroes it.
            TackingDamage();
        }

        // A TimeAttack of 0 means no attack is in progress, so without the player the boss falls
        // back to walking.
        if (PlayerPresence == false && TimeAttack == 0 && Death == false)
        {
            Walk = true;
            Anim.SetInteger("Attack", 0);
            Attack = false;
            
        }

        // Zeroing TimeWalk here also stops OnTriggerStay2D from raising PlayerPresence again until
        // the boss has walked for more than a second.
        if (PlayerPresence == true && TimeAttack == 0 && Death == false)
        {
            TimeWalk = 0;
            Walk = false;
            Anim.SetInteger("Attack", 0);
            Attack = true;

            if (TimeAttack == 0)
            {
                // The choice is redrawn each frame until the first physics step of the attack
                // moves TimeAttack off zero. Random.Range with ints gives 0, 1 or 2.
                AttackAtual = Random.Range(0, 3);
            }
        }


        if (Death == true)
        {
            Anim.SetInteger("Attack", -10);
            Body.velocity = new Vector2(0,Body.velocity.y);
            if (TimeDeath== 0)
            {
                // TimeDeath is exactly 0 only on the first death frame, so the death animation,
                // the stop and the red tint happen once.
                Anim.Play("Death", 1, 0);
                Walk = false;
                Attack = false;
                ColliderAttack.SetActive(false);
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 0, 0);
            }
           
            TimeDeath += Time.deltaTime;
          

            if (TimeDeath > 1f && TimeDeath<2f)
            {
                // Jumping to 10 puts TimeDeath outside the 1 to 2 window, so the
                // TransformationEffect is spawned only once.
                TimeDeath = 10;
                GameObject Trans = Instantiate(TransformationEffect, this.transform.position, this.transform.rotation);
                Trans.GetComponent<TransformationEffect>().FirstForm = this.gameObject;

            }

        }

    }

    /// <summary>
    /// Every 0.1 s this toggles between red and white, read from the blue channel. Starting from
    /// white it runs red, white, then red, and on the third toggle it forces white. TimeDamage is
    /// reset to 0.00001f instead of 0 so Update keeps calling in between.
    /// </summary>
    public void TackingDamage()
    {
        TimeDamage += Time.deltaTime;

        if (TimeDamage >= 0.1f)
        {
            if (Anim.gameObject.GetComponent<SpriteRenderer>().color.b == 1)
            {
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
            }
            else
            {
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }

            TimeDamage = 0.00001f;
            NDamage++;
            if (NDamage > 2)
            {
                NDamage = 0;
                TimeDamage = 0;
                Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    void FixedUpdate()
    {


     

        //Walk
        if (Walk == true)
        {
            // The timer adds up only while walking. It limits the walk and also gates player
            // detection in OnTriggerStay2D.
            TimeWalk += Time.deltaTime;

            if (GroundA == true)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }
            if (GroundB == true)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }


            // Walking speed is a fixed 3 units/s toward Direction, and vertical velocity is kept
            // so gravity still acts.
            Body.velocity = new Vector2(3 * Direction, Body.velocity.y);
            Anim.SetInteger("Walk", 1);
            Anim.SetLayerWeight(1, 0);

            // After 3 s of walking the boss attacks anyway. AttackAtual ends as 0, so this path
            // always leads to melee. The attack block runs in this same step and moves TimeAttack
            // off 0 before Update could switch back to walking.
            if (TimeWalk > 3f)
            {
                TimeWalk = 0;
                Walk = false;
                Anim.SetInteger("Attack", 0);
                Attack = true;
                AttackAtual = Random.Range(1, 3);
                AttackAtual = 0;
            }
        }

        //Attacks
        if (Attack == true)
        {


            //Melee Attack
            if (AttackAtual == 0)
            {
                TimeAttack += Time.deltaTime;

                Body.velocity = new Vector2(0, Body.velocity.y);
                Anim.SetInteger("Attack", 1);
                Anim.SetLayerWeight(1, 1);

                // Facing is set only in the first 0.05 s, so the boss commits to a direction for
                // the rest of the swing.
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


                // The hitbox is live only between 1.0 s and 1.2 s of the 2 s swing.
                if (TimeAttack >= 1)
                {
                    ColliderAttack.SetActive (true);
                }
                if (TimeAttack >= 1.2f)
                {
                    ColliderAttack.SetActive(false);
                }


                if (TimeAttack >= 2)
                {
                    Attack = false;
                    Anim.SetInteger("Attack", 0);
                    TimeAttack = 0;
                    PlayerPresence = false;

                }





            }
            //*****


            //Shoot
            if (AttackAtual == 1)
            {
                // Facing is set once, while TimeAttack is still 0. After the shot TimeAttack is
                // 0.001, so this block does not run again.
                if (TimeAttack ==0)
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


                TimeAttack += Time.deltaTime;
                Body.velocity = new Vector2(0, Body.velocity.y);
                Anim.SetInteger("Attack", 2);
                Anim.SetLayerWeight(1, 1);

                // One ball fires at 1 s. The second clause needs an int strictly between 0 and 1,
                // so it never holds. The attack then ends 1.5 s after the shot.
                if (TimeAttack >= 1 && NShoot== 0 || NShoot> 0 && NShoot <1  && TimeAttack>0.1f)
                {
                    NShoot++;
                    GameObject Ball = Instantiate(MagicBall, DownShootPoint.transform.position, this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale*-1;
                    // Setting 0.001 instead of 0 keeps TimeAttack non-zero, so Update does not
                    // treat the attack as over and start walking.
                    TimeAttack = 0.001f;
                }
                    
                    

                if (TimeAttack >= 1.5f)
                {
                    NShoot = 0;
                    Attack = false;
                    Anim.SetInteger("Attack", 0);
                    TimeAttack = 0;
                    PlayerPresence = false;
                }
            }
            //*****


            //Spells
            if (AttackAtual == 2)
            {
                if (TimeAttack == 0)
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


                TimeAttack += Time.deltaTime;
                Body.velocity = new Vector2(0, Body.velocity.y);
                Anim.SetInteger("Attack", 3);
                Anim.SetLayerWeight(1, 1);

                // The first volley fires at 1 s, and more follow every 0.3 s while NShoot is below
                // 3, giving three volleys. Each volley has six balls at y+2, y and y-2: three use
                // the negated sprite scale and three keep it, so they fly both ways.
                if (TimeAttack >= 1 && NShoot == 0 || NShoot >0 && NShoot<3 && TimeAttack>0.3f)
                    {
                    GameObject Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y + 2, 0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale * -1;
                    Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y, 0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale * -1;
                    Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y - 2, 0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale * -1;

                    Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y + 2, 0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale ;
                    Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y,0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale ;
                    Ball = Instantiate(MagicBall, new Vector3(Attack03.position.x, Attack03.position.y - 2,0), this.transform.rotation);
                    Ball.transform.localScale = gameObject.transform.Find("Sprites").localScale;

                    NShoot++;
                    TimeAttack = 0.001f;
                }
                    

                // The attack ends 1.5 s after the last volley, which makes the whole spell about 1
                // + 0.3 + 0.3 + 1.5 = 3.1 s.
                if (TimeAttack >= 1.5f)
                {
                    NShoot = 0;
                    Attack = false;
                    Anim.SetInteger("Attack", 0);
                    TimeAttack = 0;
                    PlayerPresence = false;
                }
            }
            //****
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // PlayerPresence is set only after more than one second of walking. Once set, it stays
        // true until an attack finishes.
        if (other.gameObject.tag == "Player" && TimeWalk >1)
        {
            PlayerPresence = true;
        }
    }

   
   
}
