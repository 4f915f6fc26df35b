/*
 * Runs a boss that cycles through three timed attacks and then rests. AttackNum selects the phase:
 * 0 fires six bullets alternating between two muzzles, 1 lobs three head shots, and 2 fires
 * LaserA. After phase 2, IsTired starts a three-second pause that returns to phase 0. TimeAttack
 * and k are a shared clock and counter that each phase resets before handing over. Update also
 * flashes the sprite when a body part reports damage. Once Death is set, it opens the linked door,
 * hides the health bar and destroys the boss after two seconds.
 */
using UnityEngine;

public class EvilGolen : MonoBehaviour
{
    private Transform ShooterHead;
    private Transform ShooterA;
    private Transform ShooterB;
    public GameObject Bullet;
    public GameObject KickingBullet;

    public GameObject LaserA;
    public GameObject LaserB;

    public Animator Anim;
    public int AttackNum;
    float TimeAttack;

    public bool CanAttack;
    public bool IsTired;
    float TimeTired;

    public bool Death;

    public float TimeDamage;

    int k;



    GameObject B;


    public GameObject MetalDoorToOpen;
    // Start is called before the first frame update
    void Start()
    {
        // These are hierarchy lookups: the first child must hold the Animator, and that child's
        // second child holds both muzzles.
        ShooterA = transform.GetChild(0).GetChild(1).Find("Shooter");
        ShooterB = transform.GetChild(0).GetChild(1).Find("ShooterB");
        ShooterHead = transform.GetChild(0).Find("ShooterHead");

        CanAttack = true;

        Anim = transform.GetChild(0).GetComponent<Animator>();

        GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Death)
        {
            if (CanAttack)
            {
                Attack();
            }

            if (IsTired)
            {
                Tired();
            }
        }
        else
        {
            // This runs on every frame while Death is true, until the delayed Destroy removes the
            // object.
            MetalDoorToOpen.GetComponent<MetalDoor>().OpedDoor();
            GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(false);
            Destroy(this.gameObject, 2);
        }


        if (TimeDamage != 0f)
        {
            Damage();
        }



    }

    void Damage()
    {



        // BodyEvilGolen starts this at 0.00001. The sprite stays red until the sum reaches 0.1 s,
        // then turns white, and TimeDamage returns to 0 so Update stops calling this.
        TimeDamage = TimeDamage + Time.deltaTime;

        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f, 1f);
        }

        if (TimeDamage >= 0.1f)
        {
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }


    }

    void Tired()
    {
        // CanAttack stays false for the whole rest. After more than 3 s it restores phase 0 and
        // attacking.
        CanAttack = false;
        TimeTired = TimeTired + Time.deltaTime;
        Anim.SetInteger ("GolenAnim", 1);

        if (TimeTired > 3f)
        {
            TimeTired = 0;
            IsTired = false;
            AttackNum = 0;
            CanAttack = true;
        }
    }

    void Attack()
    {
        Anim.SetInteger("GolenAnim",0);

        if (AttackNum == 0)
        {

            // Phase 0 fires from ShooterA on even k once the clock passes 1 s. On odd k it fires
            // from ShooterB once the clock passes 2 s and rewinds the clock to 0.001. After three
            // pairs k is 6, so it moves to phase 1 with k and the clock cleared.
            TimeAttack = TimeAttack + Time.deltaTime;
            if (TimeAttack > 1f)
            {
                if (k == 0 || k == 2 || k == 4)
                {


                    k = k + 1;
                    GameObject A = Instantiate(Bullet, ShooterA.transform.position, ShooterA.transform.rotation);
                    A.transform.localScale = gameObject.transform.GetChild(0).transform.localScale * -1;
                }

            }

            if (TimeAttack > 2f)
            {
                if (k == 1 || k == 3 || k == 5)
                {
                    GameObject B = Instantiate(Bullet, ShooterB.transform.position, ShooterB.transform.rotation);
                    B.transform.localScale = gameObject.transform.GetChild(0).transform.localScale * -1;
                    k = k + 1;
                    TimeAttack = 0.001f;
                }
            }
            if (k > 5)
            {
                AttackNum = 1;
                k = 0;
                TimeAttack = 0f;
            }

        }

        if (AttackNum == 1)
        {
            // Shots fire only on a frame where TimeAttack is exactly 0.5, which is the frame after
            // the rewind below. Starting from 0, nothing fires until the clock passes 1 s and
            // becomes 0.5. On the next frame the k = 0 shot fires and k becomes 1, and so on.
            if (TimeAttack >= 0.5f || k == 0)
            {
                if (k == 0 && TimeAttack == 0.5f)
                {
           
                   GameObject HeadShot = Instantiate(KickingBullet, ShooterHead.transform.position, ShooterA.transform.rotation);
                    // All three head shots use the same upward speed. Their horizontal speeds are
                    // -600, -400 and -200 times fixedDeltaTime, each with ±5% randomness, so they
                    // land at different distances.
                    HeadShot.GetComponent<Rigidbody2D>().velocity = new Vector2(-600 * Time.fixedDeltaTime * Random.Range(0.95f,1.05f), 600 * Time.fixedDeltaTime);
                }
                if (k == 1 && TimeAttack == 0.5f)
                {
                    GameObject HeadShot = Instantiate(KickingBullet, ShooterHead.transform.position, ShooterA.transform.rotation);
                    HeadShot.GetComponent<Rigidbody2D>().velocity = new Vector2(-400 * Time.fixedDeltaTime * Random.Range(0.95f, 1.05f), 600 * Time.fixedDeltaTime);
                   
                }

                if (k == 2 && TimeAttack == 0.5f)
                {
                    GameObject HeadShot = Instantiate(KickingBullet, ShooterHead.transform.position, ShooterA.transform.rotation);
                    HeadShot.GetComponent<Rigidbody2D>().velocity = new Vector2(-200 * Time.fixedDeltaTime * Random.Range(0.95f, 1.05f), 600 * Time.fixedDeltaTime);
               
                }



                if (TimeAttack == 0.5)
                {
                    k = k + 1;
                }

            }

            TimeAttack = TimeAttack + Time.deltaTime;
            // After the third shot k is 3, so the next rewind switches to phase 2 with the clock
            // at 0.5. Phase 2 needs more than 0.5, so the laser starts on a later frame.
            if (TimeAttack > 1f)
            {
                if (k == 3)
                {
                    AttackNum = 2;
                    k = 0;
                }
                TimeAttack = 0.5f;
            }
        }


        if (AttackNum == 2)
        {
            // Phase 2 timeline: the laser appears after 0.5 s, uses animation state 1 from 1 to
            // 1.32 s and state 2 from 1.32 s. After 2 s it is hidden and the boss becomes tired.
            if (TimeAttack > 0.5f)
            {
                LaserA.SetActive(true);

                if (TimeAttack > 1f && TimeAttack < 1.32f)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser",1);
                }


                if (TimeAttack >= 1.32f)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 2);
                }

                if (TimeAttack > 2)
                {
                    LaserA.GetComponentInChildren<Animator>().SetInteger("GolenLaser",0);
                    LaserA.SetActive(false);
                    TimeAttack = 0f;
                    AttackNum = 0;
                    CanAttack = false;

                    IsTired = true;
                }
            }

            TimeAttack = TimeAttack + Time.deltaTime;
        }



    }
}
