/*
 * Runs a boss that waits three seconds, then enables its Body object and cycles through behaviours
 * chosen by the Behaviour number. The order is 1 tail attack, 2 punch, 3 shooting, 0 idle, then
 * back to 1. Update turns Behaviour into a flag or handles death. FixedUpdate advances that flag's
 * timer and sets the next Behaviour when the phase ends. OnCollisionStay2D reports the landing
 * that finishes the punch. On Death it spawns coins and a burst, guarded by the camera's
 * DefeatBoss flag, then destroys itself and opens DoorToOpen.
 */
using UnityEngine;

public class GiantBeetleUltra : MonoBehaviour
{
    Animator Anim;
    bool TailAttack;
    bool PunchAttack;
    bool Idle;
    bool PunchGround;
    bool ShootAttack;
    float TimeShootAttack;
    float TimePunchAttack;
    float TimeTailAttack;
    float TimeIdle;
    float TimeToStart;
    public Collider2D ColliderTailAttack;
    /// <summary>
    /// Selects the phase: -1 dead, 0 idle, 1 tail, 2 punch, 3 shoot. Start sets 1, so the fight
    /// opens with the tail attack.
    /// </summary>
    int Behaviour;
    GameObject P;
    public GameObject Body;
    [HideInInspector] public bool Death;
    [HideInInspector] public float TimeDamage;
    public GameObject Burst;
    public GameObject BeetleBullet;
    int NShoot;
    public Transform ShootPoint;
    public AudioClip[] SoundHit;
    public GameObject DoorToOpen;

    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponentInChildren<Animator>();
        Behaviour = 1;
        P = GameObject.Find("Player");

        // Faces the player at spawn: scale x 1 when the player is to the left, -1 otherwise; the
        // attacks use the same rule.
        if(P.transform.position.x < gameObject.transform.position.x){
            transform.localScale = new Vector3(1,1,1);
        }else{
            transform.localScale = new Vector3(-1,1,1);
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing but the start delay runs during the first 3 s; after that Body is re-enabled
        // every frame.
        if(TimeToStart < 3){
            TimeToStart += Time.deltaTime;
        }else{
            Body.SetActive(true);
        if(Death){ //morte
            // DefeatBoss is set true below on the same frame, so the death animation, ten coins
            // and the burst are produced only once.
            if(!GameObject.Find("Main Camera").GetComponent<CameraPos>().DefeatBoss){
                Behaviour = -1;
                Idle = false;
                TailAttack = false;
                PunchAttack = false;
                ShootAttack = false;
                Anim.SetLayerWeight(3,1);
                Anim.Play("Death", 3, 0);
                for (int i=0; i<10; i++){
                    Instantiate(Resources.Load("GoldCoin") as GameObject,transform.position,transform.rotation);
                }

                Instantiate(Burst, transform.position, transform.rotation);
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
            Destroy(gameObject,1);
            GameObject.Find("Main Camera").GetComponent<CameraPos>().DefeatBoss = true;
            DoorToOpen.GetComponent<MetalDoor>().OpedDoor();
        }else{

            if(TimeDamage>0){
                TackingDamage();
            }

            // Update only raises flags; each flag is cleared again by its phase in FixedUpdate
            // when it finishes.
            if(Behaviour == 0){
                Idle = true;
            }

            if(Behaviour == 1){
                TailAttack = true;
            }

            if(Behaviour == 2){
                PunchAttack = true;
            }

            if(Behaviour == 3){
                ShootAttack = true;
            }

        }
        }
    }

    void FixedUpdate(){
        //quando estiver idle
        if(Idle){
            //parar
            Anim.SetLayerWeight(2,0);

            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);

            // Idle lasts just over 1 s with horizontal speed zeroed, then hands back to the tail
            // attack.
            TimeIdle += Time.deltaTime;
            if(TimeIdle > 1){
                Idle = false;
                TimeIdle = 0;
                Behaviour = 1;
            }
        }
        //quando estiver com os ataques de cauda
        if(TailAttack){
            Anim.SetLayerWeight(2,1);
            // First step of the tail attack: stop, disable the hit collider, turn to the player
            // and set TailAttack to 0; later steps set it to 1.
            if(TimeTailAttack == 0){
                //para
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                ColliderTailAttack.enabled = false;
                //se vira
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }else{
                    transform.localScale = new Vector3(-1,1,1);
                }
                Anim.SetInteger("TailAttack", 0);
            }else{
                Anim.SetInteger("TailAttack", 1);
            }

            TimeTailAttack += Time.deltaTime;
            //animação da cauda atacando
            if(TimeTailAttack > 0.5f && TimeTailAttack < 1){
                ColliderTailAttack.enabled = true;
            }

            //anda pra trás
            if(TimeTailAttack <0.5f){
                // Time.deltaTime is the fixed step inside FixedUpdate, e.g. a 0.02 s step and
                // scale 1 give an x velocity of -10.
                GetComponent<Rigidbody2D>().velocity = new Vector2(-500 * Time.deltaTime * transform.localScale.x, GetComponent<Rigidbody2D>().velocity.y);
            }

            //finaliza
            if(TimeTailAttack> 1){
                ColliderTailAttack.enabled = false;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
            }

            // Motion stops after 1 s and the phase ends at 1.5 s, moving on to the punch.
            if(TimeTailAttack > 1.5f){
                Anim.SetLayerWeight(2,0);
                TimeTailAttack = 0;
                Behaviour = 2;
                TailAttack = false;
            }
        }

        //quando estiver com os ataques de punho
        if(PunchAttack){
            Anim.SetLayerWeight(2,0);
            Anim.SetLayerWeight(1,1);
            // The launch runs once, because it adds to TimePunchAttack. With a 0.02 s step and
            // scale 1 the velocity is (-20, 50).
            if(TimePunchAttack == 0){
                //virada pro player
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }else{
                    transform.localScale = new Vector3(-1,1,1);
                }

                TimePunchAttack += Time.deltaTime;
                GetComponent<Rigidbody2D>().velocity = new Vector2(-1000 * Time.deltaTime * transform.localScale.x, 2500 * Time.deltaTime);
                //andar pra trás e pular
                PunchGround = false;
            }

            // While falling, horizontal motion is cancelled and each step adds extra downward
            // speed, e.g. 250 × 0.02 = 5.
            if(GetComponent<Rigidbody2D>().velocity.y < 0){
                Anim.SetInteger("PunchAttack", 1);
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y-(250 * Time.deltaTime));
            }
            //despencar
            if(PunchGround){
                GameObject.Find("Main Camera").GetComponent<CameraPos>().ShakeCamera = true;
                TimePunchAttack += Time.deltaTime;
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                Anim.SetInteger("PunchAttack", 2);
                if(TimePunchAttack > 1){
                    PunchGround = false;
                    Behaviour = 3;
                    PunchAttack = false;
                    TimePunchAttack = 0;
                    Anim.SetInteger("PunchAttack", 0);
                    Anim.SetLayerWeight(1,0);
                }
            }
        }

        //Ataques de tiros

        if(ShootAttack){
            Anim.SetLayerWeight(3,1);
            Anim.SetLayerWeight(2,0);
            Anim.SetLayerWeight(1,0);

            if(TimeShootAttack == 0){
                Anim.SetInteger("ShootAttack", 1);
                //virada pro player
                if(P.transform.position.x < gameObject.transform.position.x){
                    transform.localScale = new Vector3(1,1,1);
                }else{
                    transform.localScale = new Vector3(-1,1,1);
                }
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                //parar
            }
            TimeShootAttack += Time.deltaTime;

            // After each shot the timer is set back to 0.85, so the three bullets come 1 s, then
            // about 0.15 s apart.
            if(TimeShootAttack >= 1 && NShoot < 3){
                NShoot+=1;
                GameObject be = Instantiate(BeetleBullet, ShootPoint.transform.position, ShootPoint.transform.rotation);
                // Bullets take the negated boss scale, fly straight and ignore gravity.
                be.transform.localScale = gameObject.transform.localScale * -1;
                be.GetComponent<BeetleBullet>().Linear = true;
                be.GetComponent<Rigidbody2D>().gravityScale = 0;
                TimeShootAttack = 0.85f;
            }
            // Ends 0.65 s after the third shot, at a timer above 1.5, and switches to idle.
            if(NShoot>=3 && TimeShootAttack > 1.5f){
                NShoot = 0;
                TimeShootAttack = 0;
                //sair da animação
                ShootAttack = false;
                Behaviour = 0;
                Anim.SetInteger("ShootAttack", 0);
                Anim.SetLayerWeight(3,0);
            }
        }
    }

    void TackingDamage(){
        // Tints the sprite red for 0.1 s after other code makes TimeDamage positive, then restores
        // white and zeroes TimeDamage so Update stops calling it.
        TimeDamage+=Time.deltaTime;
        if(TimeDamage>=0 && TimeDamage<0.1f){
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
        }

        if(TimeDamage>=0.1f){
            TimeDamage=0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        }
    }

    void OnCollisionStay2D(Collision2D coll){
        if(coll.gameObject.tag == "Ground"){
            // A landing counts only with zero vertical speed and below y = -40, which keeps the
            // punch from ending on higher ground.
            if(GetComponent<Rigidbody2D>().velocity.y == 0){
                if(gameObject.transform.position.y < -40){
                    PunchGround = true;
                }
            }
        }
    }
}
