/*
 * Runs a boss fight as a set of frame timers driven from Update. A three-second intro shows a
 * message, sets the player's Talking flag and then reveals the boss life bar. After the intro, the
 * phase flags hand control round in a loop: Rain, then Laser, then Tired, then Flame, then Rain
 * again. Each handler clears its own flag and sets the next one when its timer runs out. Each
 * phase treats its timer being exactly zero as its first frame, so each timer is put back to 0
 * when its phase ends. Setting Death switches Update to a death sequence that calls
 * DoorToOpen.OpedDoor on every frame.
 */
using UnityEngine;

public class EvilSnake : MonoBehaviour
{
    public ManagerUI MUI;
    public Animator Anim;
    Transform ShootPoint;

    /// <summary>
    /// Update checks each flag on its own, so two phases would run in the same frame if both were
    /// set at once.
    /// </summary>
    public bool AttackLaser, AttackRain,AttackFlame, Tired;
    public float TimeDeath;
    float TimeRain, TimeLaser, TimeFlame, TimeTired;
    /// <summary>
    /// A nonzero value means a hit flash is running. TackingDamage counts it up and sets it back to
    /// 0 after 0.1 s, which stops Update from calling it.
    /// </summary>
    public float TimeDamage;
    /// <summary>
    /// Shared counter: Rain uses it to count shots and Flame uses it to count bursts. Both phases
    /// end with k = 0, so the next phase starts from zero.
    /// </summary>
    int k;

    public GameObject ColliderHead, BulletRain, FlameEmiter;
    GameObject LaserObj;
    public Transform ShootPointFEmiter;
    Quaternion Rotacao;
    public GameObject P;
    public MetalDoor DoorToOpen;

    public bool Death;
    /// <summary>
    /// Update keeps calling Presentation until this timer reaches 3 s.
    /// </summary>
    float TimeWait;
    /// <summary>
    /// Intro step: 0 before the roar, 1 after it, 2 once the life bar is shown. Each step's block
    /// therefore runs only once.
    /// </summary>
    int NPresentation;
    public AudioClip PresentationSound;
    public AudioClip[] HitSound, CastSpellSounds;
    public AudioSource ASource;
    public AudioClip LaserSound;
    public FlameEmission[] FireGrounds;
    public GameObject RingBase;

    public GameObject Message;

    // Start is called before the first frame update
    void Start()
    {
        // Start finds the scene objects by name and tag, and the boss parts as children of the
        // animator's transform. If a child is missing, transform.Find returns null and Start
        // throws.
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
        Message = GameObject.Find("Canvas").GetComponent<ManagerUI>().Message;
        P = GameObject.FindGameObjectWithTag("Player");
        Anim = GetComponentInChildren<Animator>();

        //Golen Base
        RingBase = Anim.transform.Find("BaseGolen02").gameObject;

        //Fire Ball
        ShootPoint = (Anim.transform.Find("ShootPoint"));
        // The fireball spawn point stays hidden until Rain fires. Setting AttackRain opens the
        // attack loop.
        ShootPoint.gameObject.SetActive(false);
        AttackRain = true;

        //Laser
        LaserObj = (Anim.transform.Find("LaserGolen").gameObject);
        // The laser collider stays off, so the laser can only hit during the window that Laser
        // opens.
        LaserObj.GetComponent<BoxCollider2D>().enabled = false;
        LaserObj.SetActive(false);

        //Flame Emission
        FlameEmiter = Anim.transform.Find("FlameEmission").gameObject;
        ShootPointFEmiter = FlameEmiter.transform.Find("StartPoint");
        FlameEmiter.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // While TimeWait is below 3 s, only the intro runs and the phases and death are ignored.
        if (TimeWait < 3)
        {
            Presentation();
        }
        else
        {
            if (!Death)
            {
                if (TimeDamage != 0)
                {
                    TackingDamage();
                }

                if (AttackRain)
                {
                    Rain();
                }

                if (AttackLaser)
                {
                    Laser();
                }

                if (AttackFlame)
                {
                    Flame();
                }

                if (Tired)
                {
                    TiredMoment();
                }
            }
            if (Death)
            {
                // The exact-zero test marks the first death frame, because TimeDeath is increased
                // right after it. The tint is (1, 0, 0, 1), since 255/255 = 1.
                if (TimeDeath == 0)
                {
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(255.0f / 255, 0, 0, 255.0f / 255);
                    Anim.SetLayerWeight(1, 1);
                    Anim.Play("EvilSnakeFlame", 1, 0.25f);
                    GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.gameObject.SetActive(false);
                    ColliderHead.SetActive(true);
                    RingBase.GetComponent<Animator>().speed = 0;
                    FireGrounds[0].CanEmit = false;
                    FireGrounds[1].CanEmit = false;
                    FireGrounds[2].CanEmit = false;
                }
                TimeDeath += Time.deltaTime;

                DoorToOpen.OpedDoor();
                // Between 1.5 and 3 s the boss turns white and plays the lowering animation.
                // Jumping TimeDeath to 10 keeps this block to a single run. About 0.5 s later the
                // check below disables the animator, which leaves the pose where it stopped.
                if (TimeDeath > 1.5f && TimeDeath < 3f)
                {
                    RingBase.GetComponent<Animator>().speed = 0;
                    TimeDeath = 10f;
                    Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 255.0f / 255);
                    Anim.SetLayerWeight(1, 1);
                    Anim.Play("EvilSnakeDowing", 1, 0);
                }
                if (TimeDeath > 10.5)
                {
                    Anim.enabled = false;
                }
            }
        }
    }

    void Presentation()
    {
        // First intro frame: show the message, set the player's Talking flag and start the rising
        // animation on layer 0.
        if (TimeWait == 0)
        {
            Message.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = "Defeat the demon snake!";
            Message.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 170 + 20);
            Message.SetActive(true);
            P.GetComponent<Player>().Talking = true;
            Anim.Play("EvilSnakeUping",0,0); 
        }
        if (TimeWait >= 0.5f)
        {
            if (NPresentation == 0)
            {
                // Volume is read from PlayerPrefs again before every sound, so a changed SFXVolume
                // applies to the next sound. A missing key gives 0.
                ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                ASource.PlayOneShot(PresentationSound);
                Anim.SetLayerWeight(1, 1);
                NPresentation++;
                Anim.Play("EvilSnakeFlame",1, 0);
            }
        }
        TimeWait += Time.deltaTime;
        // This runs in the same call that pushes TimeWait past 3, which is the last call from
        // Update. It hides the message, clears Talking and shows the life bar.
        if (TimeWait >= 3)
        {
            if (NPresentation == 1)
            {
                Message.SetActive(false);
                NPresentation++;
                P.GetComponent<Player>().Talking = false;               
                MUI.LifeBoss.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
                MUI.LifeBoss.SetActive(true);

            }
        }
    }

    void TackingDamage()
    {
        // The sound plays only while TimeDamage still equals 0.00001f, before the increment below.
        // Random.Range(0, 3) on ints returns 0, 1 or 2, so HitSound needs three clips.
        if (TimeDamage == 0.00001f)
        {
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(HitSound[Random.Range(0, 3)]);
        }

        TimeDamage += Time.deltaTime;
        // The boss is red for the first 0.1 s. It then turns white and the timer goes back to 0,
        // which ends the flash.
        if (TimeDamage >= 0 && TimeDamage < 0.1f)
        {
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(255.0f / 255, 0, 0, 255.0f / 255);
        }
        if (TimeDamage >= 0.1f)
        {
            TimeDamage = 0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(255.0f / 255, 255.0f / 255, 255.0f / 255, 255.0f / 255);
        }

    }

    void TiredMoment()
    {
        // The head collider is on only from the first tired frame until the 3 s mark.
        if (TimeTired == 0)
        {
            ColliderHead.SetActive(true);
            RingBase.GetComponent<Animator>().speed = 0;
            Anim.SetLayerWeight(1, 1);
            Anim.Play("EvilSnakeTired", 1, 0);
        }
        TimeTired += Time.deltaTime;
        // After 3 s the boss roars. Jumping TimeTired to 10 keeps this block to one run and leaves
        // a 2.5 s gap before the 12.5 check.
        if (TimeTired > 3f && TimeTired < 3.5f)
        {
            Anim.SetLayerWeight(1, 1);
            Anim.Play("EvilSnakeFlame", 1, 0);
            TimeTired = 10;
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(PresentationSound);
            ColliderHead.SetActive(false);
        }
        // The fire grounds resume after Laser switched them off. The timer is reset so the next
        // rest runs its first-frame block again.
        if (TimeTired > 12.5f)
        {
            FireGrounds[0].CanEmit = true;
            FireGrounds[1].CanEmit = true;
            FireGrounds[2].CanEmit = true;
            RingBase.GetComponent<Animator>().speed = 1;
            Tired = false;
            TimeTired = 0;
            AttackFlame = true;

        }


    }

    void Flame()
    {
        if (TimeFlame == 0)
        {
            Anim.SetLayerWeight(1, 1);
            Anim.Play("EvilSnakeFlame", 1, 0);
        }
        ShootPointFEmiter.GetComponent<Animator>().SetLayerWeight(1, 1);
        ShootPointFEmiter.GetComponent<Animator>().Play("SpawnNormalFlame", 1);
        TimeFlame += Time.deltaTime;
        // Atan2 gives the angle from the emitter to the player, converted to degrees. For example,
        // a player 1 unit to the right and 1 unit up gives 45. A Slerp factor of 0.1 turns the
        // emitter a tenth of the remaining angle each frame, so it trails a moving player.
        float g = Mathf.Atan2((P.transform.position.y - ShootPointFEmiter.transform.position.y), (P.transform.position.x - ShootPointFEmiter.transform.position.x)) * 180 / Mathf.PI;
        Rotacao = Quaternion.Euler(0, 0, g);
        ShootPointFEmiter.transform.rotation = Quaternion.Slerp(ShootPointFEmiter.transform.rotation, Rotacao, 0.1f);
        // After a 1 s wind-up, the emitter is on from 1 to 1.25 s and off until 1.75 s. TimeFlame
        // then goes back to 1 and k counts the burst, giving five cycles of about 0.75 s each.
        if (TimeFlame > 1f)
        {

            if (k < 5)
            {
                if (TimeFlame > 1.25f)
                {
                    FlameEmiter.SetActive(false);



                    if (TimeFlame > 1.75f)
                    {
                        k++;
                        TimeFlame = 1;
                    }
                }
                if (TimeFlame < 1.25f)
                {
                    // The cast sound plays only on the frame the emitter switches on, once per
                    // burst.
                    if (FlameEmiter.activeSelf == false)
                    {
                        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                        ASource.PlayOneShot(CastSpellSounds[Random.Range(0, 3)]);
                    }

                    FlameEmiter.SetActive(true);
                }
                FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
            }
        }
        // The fifth burst left TimeFlame at 1, so everything stays off until TimeFlame passes 1.5,
        // a pause of about 0.5 s. Rain then takes over.
        if (k >= 5)
        {
            Anim.SetInteger("Animation", 0);
            Anim.SetLayerWeight(1, 0);
            FlameEmiter.SetActive(false);
            FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
            if (TimeFlame > 1.5f)
            {
                k = 0;
                AttackFlame = false;
                TimeFlame = 0f;
                AttackRain = true;
            }
        }
    }

    void Laser()
    {
        if (TimeLaser == 0)
        {
            Anim.SetLayerWeight(1, 1);
            Anim.Play("EvilSnakeLaser", 1, 0);
        }
        TimeLaser += Time.deltaTime;
        // The child sprite blinks: TimeLaser is rounded to tenths and scaled by 10. An even result
        // hides the sprite and an odd result shows it. For example, 0.62 gives 6 (hidden) and 0.71
        // gives 7 (shown), so the sprite toggles every 0.1 s.
        if (TimeLaser > 0.5f && TimeLaser < 1f)
        {
            LaserObj.SetActive(true);
            LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 0);
            if ((System.Math.Round(TimeLaser, 1)) * 10 % 2 == 0)
            {
                if (LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == true)
                {
                    LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            if ((System.Math.Round(TimeLaser, 1)) * 10 % 2 != 0)
            {
                if (LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == false)
                {
                    LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                }
            }


        }
        // SnakeBurst steps to 1, 2 and 3 at 1, 1.16 and 2 s. The parameter check makes the laser
        // sound play only on the frames it changes to 2 and to 3.
        if (TimeLaser > 1f)
        {
            LaserObj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

            if (TimeLaser > 1f && TimeLaser < 1.16f)
            {
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 1);
            }
            if (TimeLaser > 1.16f && TimeLaser < 2.0f)
            {
                if (LaserObj.GetComponentInChildren<Animator>().GetInteger("SnakeBurst") != 2)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(LaserSound);
                }
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 2);
            }
            if (TimeLaser > 2f)
            {
                if (LaserObj.GetComponentInChildren<Animator>().GetInteger("SnakeBurst") != 3)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(LaserSound);
                }
                LaserObj.GetComponentInChildren<Animator>().SetInteger("SnakeBurst", 3);
            }

            // The laser can hit only from 1.4 to 1.8 s.
            if (TimeLaser >= 1.4f && TimeLaser < 1.8f)
            {
                LaserObj.GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                LaserObj.GetComponent<BoxCollider2D>().enabled = false;
            }
            // ASource.Stop cuts every sound still playing on that source. The fire grounds turn
            // off here and come back at the end of the Tired phase.
            if (TimeLaser > 2.25f)
            {
                ASource.Stop();
                AttackLaser = false;
                LaserObj.GetComponent<BoxCollider2D>().enabled = false;
                LaserObj.GetComponentInChildren<Animator>().SetInteger("GolenLaser", 0);
                LaserObj.SetActive(false);
                TimeLaser = 0f;
                FireGrounds[0].CanEmit = false;
                FireGrounds[1].CanEmit = false;
                FireGrounds[2].CanEmit = false;
                Tired = true;
            }
        }
    }

    void Rain()
    {
        // k goes from 0 to 1 in this block, so the lowering animation starts only once.
        if (TimeRain < 0.25f)
        {
            if (k == 0)
            {
                Anim.SetLayerWeight(1, 1);
                Anim.Play("EvilSnakeDowing", 1, 0);
                k++;
            }
        }
        TimeRain += Time.deltaTime;
        ShootPoint.transform.localPosition = new Vector3(-0.41f, 1.76f, 0);
        // One bullet is fired every 0.25 s while k runs from 1 to 15, so a volley has 15 shots.
        // The rain animation starts only with the first shot.
        if (TimeRain >= 0.25f && k < 16)
        {
           
            ShootPoint.gameObject.SetActive(true);
            ShootPoint.GetComponent<Animator>().SetLayerWeight(1, 1);
            ShootPoint.GetComponent<Animator>().Play("SpawnNormalFlame", 1, 0);
            if (k == 1)
            {Anim.SetLayerWeight(1, 1);
            Anim.Play("EvilSnakeRain", 1, 0);
            }
            GameObject RainBullet = Instantiate(BulletRain, ShootPoint.transform.position, ShootPoint.transform.rotation);
            // Velocity is scaled by fixedDeltaTime. With a step of 0.02, x ranges from -1.2 to -18
            // and y is 11, so the bullets fly up and to the left with a random spread.
            RainBullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-600 * Time.fixedDeltaTime * (Random.Range(0.1f, 1.5f)), 550 * Time.fixedDeltaTime);
            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
            ASource.PlayOneShot(CastSpellSounds[Random.Range(0, 3)]);
            TimeRain = 0f;
            k++;
        }
        // After the last shot, TimeRain counts from the final reset. At 1.5 s the rising animation
        // plays once, as k moves from 16 to 17. At 2 s the counters are reset and Laser takes
        // over.
        if (k >= 16)
        {
            ShootPoint.gameObject.SetActive(false);
            if (TimeRain >= 1.5f)
            {
                if (k == 16)
                {
                    k++;
                    Anim.SetLayerWeight(1, 1);
                    Anim.Play("EvilSnakeUping", 1, 0);
                }

            }
            if (TimeRain >= 2f)
            {
                Anim.SetLayerWeight(1, 0);
                Anim.Play("EvilSnakeIdle", 0, 0);
                TimeRain = 0f;
                AttackRain = false;
                k = 0;
                AttackLaser = true;
            }
        }
    }
}
