/*
 * Drives a boss that first plays a two-second introduction and then loops through a fixed attack
 * cycle. During the introduction it freezes the player, shows a banner and then the boss life bar.
 * Update runs the introduction, the per-frame Ground-layer linecasts, the death and transformation
 * sequence and the timers for the bump and shout phases, and FixedUpdate acts on the state flags
 * those timers set. The cycle is shout, four venom balls, walk toward the player, bump when the
 * Nose linecast meets ground, then after 3 s jump and shout again. TackingDamage flashes the
 * sprite red whenever other code makes TimeDamage positive.
 */
using UnityEngine;
using TMPro;

public class GiantBeetle : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA;
    private bool GroundB;
    /// <summary>
    /// True while the line from the body to the Nose point crosses the Ground layer; it is what
    /// ends a walk and starts a bump.
    /// </summary>
    public bool NoseBaque;
    public bool Shout;
    private bool WalkAttack;
    public bool ShootAttack;
    private bool Baque;
    [HideInInspector] public bool Death;
    private GameObject Player;
    public GameObject Burst;
    public Transform Nose;
    public Transform FloorCheck;
    public Transform FloorCheck2;
    public Transform ShootPoint;
    public float TimeAttack;
    float TimeWalkAttack;
    /// <summary>
    /// Zero means no bump is running; FixedUpdate seeds it with 0.001f so Update's nonzero check
    /// starts counting it.
    /// </summary>
    float TimeBaque;
    public float TimeShout;
    public float TimeTransform;
    int Direction;
    int Velocity;
    public GameObject VenomBall;
    public GameObject TransformEffect;
    int NShoot;
    [HideInInspector] public float TimeDamage;
    public Material WhiteMaterial;
    public Material NormalMaterial;
    public AudioClip[] SoundHit;
    /// <summary>
    /// Counts up to 2 s of introduction; the fight logic in Update is skipped until it passes 2.
    /// </summary>
    private float PresentationTime;
    private ManagerUI MUI;
    public GameObject DoorToOpen;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
        Direction=1;
        // A nonzero TimeShout queues a shout, so the first attack after the introduction is a
        // shout.
        TimeShout=0.001f;
        // Kept so the sprite can be restored after white flashes, and compared against to spawn
        // the transformation effect only once.
        NormalMaterial = GetComponentInChildren<SpriteRenderer>().material;
        MUI = GameObject.Find("Canvas").GetComponent<ManagerUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if(PresentationTime<2){
            // Only the very first frame, before any time is added, freezes the player and shows
            // the banner.
            if(PresentationTime==0){
                Player.GetComponent<Player>().Talking = true;
                // Facing rule used throughout: player to the left gives child scale (1,1) and
                // Direction -1, otherwise (-1,1) and Direction 1.
                if(Player.transform.position.x < gameObject.transform.localPosition.x){
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                    Direction=-1;
                }else{
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                    Direction=1;
                }
                MUI.Message.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "Defeat the giant beetle!";
                MUI.Message.gameObject.SetActive(true);
                MUI.Message.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 170);
                Anim.SetInteger("Walk",0);
            }

            if(PresentationTime>0.5f && PresentationTime<1.5f){
                Anim.SetLayerWeight(1,1);
            }

            // Runs on every frame from 1.5 s until PresentationTime reaches 2, so the player is
            // released and the life bar shown repeatedly, not just once.
            if(PresentationTime>1.5f){
                Anim.SetLayerWeight(1,0);
                MUI.Message.gameObject.SetActive(false);
                Player.GetComponent<Player>().Talking = false;
                MUI.LifeBoss.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-30);
                MUI.LifeBoss.SetActive(true);
            }

            PresentationTime += Time.deltaTime;
        }else{
            // Other code starts a hit flash by making TimeDamage positive; TackingDamage sets it
            // back to 0 when the flash ends.
            if(TimeDamage>0){
                TackingDamage();
            }

            // The mask 1 << layer index limits each linecast to the Ground layer.
            NoseBaque = Physics2D.Linecast(transform.position, Nose.position, 1 << LayerMask.NameToLayer("Ground"));
            GroundA = Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"));
            GroundB = Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground"));

            // Hitting ground with the nose aborts the walk and switches to the bump;
            // TimeWalkAttack is zeroed so the next walk restarts its phases.
            if(!Death && NoseBaque){
                Baque = true;
                WalkAttack = false;
                TimeWalkAttack = 0;
            }
            
            //Morte e animação de transformação
            if(Death){
                transform.Find("Sprites/Body").gameObject.SetActive(false);
                // The flags are cleared at the end of this block every frame, so the animation
                // runs from the second Death frame at the latest.
                if(!WalkAttack && !ShootAttack && !Shout && !Baque){
                    TimeTransform+=Time.deltaTime;
                    Anim.SetInteger("Attack", 1);
                    Anim.SetLayerWeight(1,1);
                    Anim.SetLayerWeight(2,0);

                    // Before 1 s the sprite blinks, white in 0–0.1, 0.2–0.3, 0.4–0.5, 0.6–0.7 and
                    // 0.8–0.9 and normal between, e.g. 0.25 is white and 0.35 normal. After 1 s it
                    // turns white for good and spawns the effect.
                    if(TimeTransform > 1){
                        if(transform.Find("Sprites").GetComponent<SpriteRenderer>().material == NormalMaterial){
                            // Switching to WhiteMaterial in the same block is what keeps the
                            // NormalMaterial check from passing again on later frames.
                            transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
                            GameObject fx = Instantiate(TransformEffect, transform.position, transform.rotation);
                            fx.GetComponent<TransformationEffect>().i = 0;
                            fx.GetComponent<TransformationEffect>().FirstForm = gameObject;
                        }
                    }else
                        if(TimeTransform > 0 && TimeTransform < 0.1f || TimeTransform > 0.2 && TimeTransform < 0.3f || TimeTransform > 0.4 && TimeTransform < 0.5f ||
                        TimeTransform > 0.6 && TimeTransform < 0.7f || TimeTransform > 0.8 && TimeTransform < 0.9f){
                            transform.Find("Sprites").GetComponent<SpriteRenderer>().material = WhiteMaterial;
                    }else{
                        transform.Find("Sprites").GetComponent<SpriteRenderer>().material = NormalMaterial;
                    }
                }
                
                // Clearing every attack flag each frame stops FixedUpdate from moving or attacking
                // once Death is set.
                Shout = false;
                Baque = false;
                WalkAttack = false;
                ShootAttack = false;
                Anim.SetInteger("Walk",0);
                Body.velocity = new Vector2(0,0);
            }

            //movimentação durante o ataque
            if(!Death && Player){

                // Counts the bump that FixedUpdate started; after 3 s the beetle jumps again,
                // turns to the player and queues a shout.
                if(TimeBaque!=0){
                    TimeBaque+=Time.deltaTime;
                    if(TimeBaque>=3){
                        Body.velocity = new Vector2(0,40);
                        Baque = false;
                        TimeBaque=0;
                        Shout = true;
                        TimeShout=0.001f;
                        
                        if(Player.transform.position.x < gameObject.transform.localPosition.x){
                            gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                            Direction=-1;
                        }else{
                            gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                            Direction=1;
                        }
                    }
                }

                // The shout lasts about 1 s, then it hands over to the shooting attack with
                // TimeAttack zeroed so the first ball waits a full 1.2 s.
                if(TimeShout!=0){
                    Shout = true;
                    TimeShout+=Time.deltaTime;
                    if(TimeShout>=1){
                        TimeAttack=0;
                        ShootAttack = true;
                        Shout = false;
                        TimeShout=0;
                    }
                }
            }
        }
    }

    void FixedUpdate(){
        // Walk attack timeline: at 0 it turns to the player, from 0.5 to 1 s it plays layer 1 and
        // keeps turning, and from 2 s it walks.
        if(WalkAttack){
            if(TimeWalkAttack==0){
                Anim.SetLayerWeight(1,0);
                if(Player.transform.position.x < gameObject.transform.localPosition.x){
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                    Direction=-1;
                }else{
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                    Direction=1;
                }
            }
            if(TimeWalkAttack>=0.5f && TimeWalkAttack<=1){
                print("gritando");
                Anim.SetLayerWeight(1,1);
                if(Player.transform.position.x < gameObject.transform.localPosition.x){
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                    Direction=-1;
                }else{
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                    Direction=1;
                }
            }

            // Forcing ShootAttack off here keeps the two attacks from running in the same step.
            ShootAttack = false;
            TimeWalkAttack+=Time.deltaTime;

            //andar na direção do player
            if(TimeWalkAttack>=1 && TimeWalkAttack < 1){
                Anim.SetLayerWeight(1,1);
                Anim.SetInteger("Walk",0);
            }

            // Walks at 20 units/s toward the side chosen by Direction until the nose linecast sets
            // Baque and clears WalkAttack.
            if(TimeWalkAttack>=2){
                Body.velocity = new Vector2(20*Direction,Body.velocity.y);
                Anim.SetLayerWeight(1,0);
                Anim.SetLayerWeight(2,0);
                Anim.SetInteger("Walk",1);
            }
        }

        if(Baque){
            //subir na plataforma e cair na direção do player, dando screen shake
            if(TimeBaque == 0){
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                TimeBaque=0.001f;
                Body.velocity = new Vector2(0,40);
            }

            Anim.SetLayerWeight(2,1); //animação de pular na pltaforma e descer
        }

        // While shouting, each step it turns to the player and stops horizontal motion but keeps
        // falling speed.
        if(Shout){
            //soltar o grito
            //boss para de andar
            //se alinha com o player
            if(Player.transform.position.x < gameObject.transform.localPosition.x){
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                Direction=-1;
            }else{
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                Direction=1;
            }
            Body.velocity = new Vector2(0, Body.velocity.y);
            Anim.SetLayerWeight(2,0);
            Anim.SetLayerWeight(1,1);
        }

        if(ShootAttack){
            // Balls come roughly 1.2 s apart, since TimeAttack is zeroed after each one, up to
            // four balls.
            TimeAttack+=Time.deltaTime;
            Anim.SetLayerWeight(1,1);
            Anim.SetInteger("Walk",0);
            Anim.SetInteger("Attack", 1);

            if(TimeAttack >= 1.2f && NShoot < 4){
                //virada pro player
                if(Player.transform.position.x < gameObject.transform.localPosition.x){
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
                    Direction=-1;
                }else{
                    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
                    Direction=1;
                }
                Anim.SetLayerWeight(1,1);
                Anim.SetInteger("Walk",0);

                //animação de jogar a bola de venemo
                if(TimeAttack >= 1 && NShoot < 4){
                    NShoot+=1;
                    GameObject venemoball = Instantiate(VenomBall, ShootPoint.transform.position,ShootPoint.transform.rotation);
                    // The ball's scale is the negated Sprites scale, e.g. a Sprites scale of
                    // (1,1,1) gives the ball (-1,-1,-1).
                    venemoball.transform.localScale = gameObject.transform.Find("Sprites").transform.localScale * -1;
                    TimeAttack=0;
                }

            }
            // After the fourth ball TimeAttack restarts from 0, so the beetle pauses 1.5 s before
            // the walk attack begins.
            if(NShoot>=4 && TimeAttack >= 1.5f){
                Anim.SetInteger("Walk",0);
                Anim.SetLayerWeight(1,0);
                Anim.SetInteger("Attack", 0);
                NShoot = 0;
                WalkAttack = true;
                ShootAttack=false;
            }
        }
    }

    void TackingDamage(){
        // The heavy-hit sound plays only on a call where TimeDamage is still exactly 0.00001f,
        // before any time is added, and only once Death is set.
        if(TimeDamage==0.00001f && Death){ //barulho do dano pesado
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            GetComponent<AudioSource>().PlayOneShot(SoundHit[3]);
        }

        TimeDamage+=Time.deltaTime;
        // Red for the first 0.1 s of the flash.
        if(TimeDamage>=0 && TimeDamage<0.1f){
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
        }

        // Ending the flash zeroes TimeDamage, which also stops Update from calling this method.
        if(TimeDamage>=0.1f){
            TimeDamage=0;
            Anim.gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        }
    }

    void OnTriggerStay2D(Collider2D other){
        if(other.gameObject.tag =="Ground"){

        }
    }
}
