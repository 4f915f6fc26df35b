/*
 * Drives a ranged boss that alternates between drifting around the player, firing projectiles and
 * fleeing to a waypoint. Update acts as a state machine over the Idle, Attack and WasAttacked
 * flags: IdleFunction hands control to AttackFunction after two idle legs, AttackFunction returns
 * to Idle after its volley, and GoAway runs whenever WasAttacked is set, clearing the other states
 * and then randomly re-entering Idle or Attack. Every movement path steers by rotating the
 * RotationCenter child toward a waypoint from GetTarget and pushing the body along its right axis.
 * BossNumber counts the living bosses of the group and scales turn rate and volley size, and Death
 * notifies the sibling bosses before destroying the object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using Random= UnityEngine.Random;
public class TriDemonCetro : MonoBehaviour
{
   public GameObject P;
   public Animator Anim;
   public Rigidbody2D Body;
   /// <summary>
   /// Seconds spent in the current attack; resets after each shot and when the attack ends.
   /// </summary>
   public float TempoAttack = 0;
   bool Attack;
   public GameObject ParaliserBullet;
   public GameObject PersecutorBall;
   public bool PlayerPresence;
   Transform ShootPoint;
   Transform RotationCenter;
   bool Idle;
   public float TempoIdle;
   public float TempoIdleMax;
   private Quaternion Rotacao;
   public Transform Target;
   /// <summary>
   /// Idle legs completed since the last attack; reaching 2 switches to Attack.
   /// </summary>
   int IdleN = 0;
   /// <summary>
   /// Waypoints that passed the distance filter on the last GetTarget call; only the first Count
   /// entries are filled.
   /// </summary>
   public Transform[] WayPointsFuga;
    public Transform[] WayPoints;
    Transform FinalTransform;
    public GameObject Burst;
    public bool Death = false;
    /// <summary>
    /// Nonzero while the damage flash runs; Update keeps calling TackingDamage until it returns to
    /// 0.
    /// </summary>
    public float TimeDamage = 0;
    /// <summary>
    /// While true, Update runs GoAway every frame; GoAway clears it after 0.75 s of fleeing.
    /// </summary>
    public bool WasAttacked;
    /// <summary>
    /// Flee timer; a value of exactly 0 marks the frame where GoAway resets state and picks a new
    /// target.
    /// </summary>
    float GoAwayTime;
    /// <summary>
    /// Living bosses of the group, starting at 3 and decremented by a dying sibling, so
    /// 4-BossNumber grows from 1 to 3 as the others fall.
    /// </summary>
    public int BossNumber;
    /// <summary>
    /// Shots fired in the current volley.
    /// </summary>
    int AttackN;
    // Start is called before the first frame update
    void Start()
    {
        RotationCenter = transform.Find("RotationCenter");
        // Assumes all three bosses are alive when the fight starts.
        BossNumber = 3;
         Body = GetComponent<Rigidbody2D>();
         P = GameObject.FindGameObjectWithTag("Player");
         Anim = transform.Find("Sprite").GetComponent<Animator>();
         ShootPoint = transform.Find("Sprite/ShootPoint");
         ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
        // GetComponentsInChildren also returns the WayPoints parent's own transform, so it is one
        // of the candidate points.
        WayPoints = GameObject.Find("MiniBoss/WayPoints").GetComponentsInChildren<Transform>();
        Idle = true;
        GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.SetActive(true);
    }

    /// <summary>
    /// Picks a random waypoint that is horizontally more than 6 units from the player and also
    /// outside a 20 by 10 box around them, falling back to any waypoint when none qualifies.
    /// </summary>
    public Transform GetTarget()
    {
        int Count =0;
        WayPointsFuga = new Transform[WayPoints.Length];
        for(int I = 0; I<WayPoints.Length; I++)
        {
            // A point is kept only if it is beyond 10 units vertically or 20 horizontally, and
            // also beyond 6 horizontally: with the player at (0,0), (8,12) is kept, (8,5) fails
            // the box test and (3,15) fails the horizontal test.
            if(!(((WayPoints[I].position.y > P.transform.position.y+10) 
                || (WayPoints[I].position.y < P.transform.position.y-10) 
                || (WayPoints[I].position.x > P.transform.position.x+20) 
                || (WayPoints[I].position.x < P.transform.position.x-20)) 
                && ((WayPoints[I].position.x > P.transform.position.x+6) 
                || (WayPoints[I].position.x < P.transform.position.x-6))))
            {continue;}
            WayPointsFuga[Count] = WayPoints[I];
            Count++;
        }
        // Random.Range with integers excludes the upper bound; with Count 0 it returns 0 and picks
        // an unfilled slot, which the next check replaces.
        Transform Escolhido = WayPointsFuga[UnityEngine.Random.Range(0,Count)];
        if(Count == 0)
        {
            Escolhido = WayPoints[UnityEngine.Random.Range(0,WayPoints.Length)];
        }
        return Escolhido;
    }
    /// <summary>
    /// Flee movement, called from Update every frame while WasAttacked is set; it lasts 0.75 s and
    /// then hands back to Idle or Attack with equal odds.
    /// </summary>
    void GoAway()
    {
        if(!Target)
        {
            Target = GetTarget();
        }
        // In golden form the flee restarts every 0.5 s, so it never reaches the 0.75 s exit while
        // the form lasts.
        if((P.GetComponent<Player>().IsGoldenForm) && (GoAwayTime >=0.5f))
        {
            GoAwayTime = 0;
        }
        // First frame of a flee: cancels any idle or attack in progress and turns toward a fresh
        // escape point.
        if(GoAwayTime == 0)
        {
            FinalTransform = transform;
            Body.velocity = new Vector2(0,0);
            ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
            Idle = false;
            Attack = false;
            TempoIdle = 0;
            TempoAttack = 0;
            AttackN = 0;
            IdleN = 0;
            Target = GetTarget();
            if(Target)
            {
                float Angulo = Mathf.Atan2(Target.position.y - transform.position.y,
                Target.position.x - transform.position.x)*Mathf.Rad2Deg;
                Rotacao = Quaternion.Euler(0, 0, Angulo);
            }
        }
        AnimationMove();
        if(Target)
        {
            // Picks a new escape point on arrival within 2 units or when the local x leaves the -9
            // to 29 range.
            if((Vector2.Distance(Target.position, transform.position) <2) 
            || (transform.localPosition.x <-9) 
            || (transform.localPosition.x > 29))
            {
                Body.velocity = new Vector2(0,0);
                Target = GetTarget();
                if(Target)
                {
                    float Angulo = Mathf.Atan2(Target.position.y - transform.position.y,
                    Target.position.x - transform.position.x)*Mathf.Rad2Deg;
                    Rotacao = Quaternion.Euler(0, 0, Angulo);
                }
            }
            // Turns the steering pivot toward the target at a fixed rate, then replaces the
            // velocity with a push along its right axis each frame.
            RotationCenter.rotation = Quaternion.Slerp(RotationCenter.rotation, Rotacao,12*
            Time.deltaTime); 
            Body.velocity = new Vector2(0,0);
            Body.AddForce(RotationCenter.right*800);
        }
        GoAwayTime+= Time.deltaTime;
        // End of the flee; the coin flip decides the next state.
        if(GoAwayTime >= 0.75f)
        {
            Body.velocity = new Vector2(0,0);
            WasAttacked = false;
            GoAwayTime = 0;
            if(UnityEngine.Random.value<0.5f)
            {
                Idle = true;
            }
            else
            {
                Attack = true;
            }
        }
    }
    /// <summary>
    /// Damage flash: red for the first 0.1 s, white after, ending at 0.25 s by zeroing the
    /// animator's layer 2 and TimeDamage.
    /// </summary>
    void TackingDamage()
    {
        // WasAttacked is set here only when TimeDamage holds exactly 0.0001f, before time is
        // added.
        if((TimeDamage) == 0.0001f)
        {
            WasAttacked =true;
        }
        TimeDamage += Time.deltaTime;
        if((TimeDamage>=0) && (TimeDamage<0.1f))
        {
             Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1,0,0,1);
        }
        if((TimeDamage>=0.1f))
        {
             Anim.transform.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
        }
        if(TimeDamage>=0.25f)
        {
            Anim.SetLayerWeight(2,0);
            TimeDamage =0;
        }

    }
    // Update is called once per frame
    void Update()
    {
        // Any nonzero TimeDamage starts or continues the flash.
        if(TimeDamage != 0)
        {
            TackingDamage();
        }
        // Picks the player up again if it was missing, for example when it spawns after this boss.
        if((!P)&&(GameObject.FindGameObjectWithTag("Player")))
        {
            P = GameObject.FindGameObjectWithTag("Player");
        }
        // Golden form forces a flee every frame it lasts.
        if((P) && (P.GetComponent<Player>().IsGoldenForm))
        {
            WasAttacked = true;
        }
        if(WasAttacked)
        {
            GoAway();
        }
        if(Death == false)
        {
             if(Attack == true)
            {
            if(P)
            {
                AttackFunction();
            }
            else
            {
                Body.velocity = new Vector2(0,0);
                Anim.SetLayerWeight(1,0);
            }
            }
            if(Idle == true && P)
            {
                if(P)
                {
                    IdleFunction();
                }
                else
                {
                    Body.velocity = new Vector2(0,0);
              Anim.SetLayerWeight(1,0);
                }
            }
        }
        else
        {
            // Each surviving sibling loses one from its BossNumber, making it turn faster and fire
            // longer volleys, before this boss is destroyed.
            if(GameObject.Find("TriDemonFoice")){GameObject.Find("TriDemonFoice").GetComponent<TriDemonFoice>().BossNumber--;}
            if(GameObject.Find("TriDemonCajado")){GameObject.Find("TriDemonCajado").GetComponent<TriDemonCajado>().BossNumber--;}
            Destroy(gameObject);}
    }
    /// <summary>
    /// Drifts toward waypoints from GetTarget in legs that end after 1 s or within 1 unit of the
    /// target; after two legs it switches to Attack.
    /// </summary>
    void IdleFunction()
    {
        if(P.GetComponent<Player>().IsGoldenForm)
        {
            Body.velocity = new Vector2(0,0);
            WasAttacked = true;
            return;
        }
        // TempoIdle is 0 at the start of each leg, so a new target and heading are chosen once per
        // leg.
        if( TempoIdle == 0)
        {
            Target = GetTarget();
            float Angulo = Mathf.Atan2(Target.position.y - transform.position.y,
            Target.position.x - transform.position.x)*Mathf.Rad2Deg;
            Rotacao = Quaternion.Euler(0, 0, Angulo);
            transform.localRotation = Rotacao;
            transform.localEulerAngles = new Vector3(0,0,0);
        }
        AnimationMove();
        if(Target)
        {
            // Turn rate is 4*(4-BossNumber) per second: 4 with all bosses alive, 12 when this one
            // is the last.
            RotationCenter.rotation = Quaternion.Slerp(RotationCenter.rotation, Rotacao,4*
            Time.deltaTime*(4-BossNumber)); 
            Body.velocity = new Vector2(0,0);
            Body.AddForce(RotationCenter.right*400);
        }
        // Faces the sprite toward the player by mirroring its x scale.
        if(transform.position.x > P.transform.position.x)
        {
             Anim.gameObject.transform.localScale = new Vector3(1,1,1);
        }
        if(transform.position.x < P.transform.position.x)
        {
             Anim.gameObject.transform.localScale = new Vector3(-1,1,1);
        }
        TempoIdle+= Time.deltaTime;
        // Assumes Target is set; it was assigned at the start of the leg.
        if((TempoIdle>1)||(Vector2.Distance(Target.position, transform.position) <1))
        {
            IdleN++;
            TempoIdle = 0;
            Body.velocity = new Vector2(0,0);
            if(IdleN >=2)
            {
                IdleN = 0;
                Idle = false;
                Attack = true;
            }
        }
    }
    /// <summary>
    /// Fires a volley of 4-BossNumber shots at one-second intervals, showing the muzzle sprite from
    /// 0.25 s into each interval, then returns to Idle.
    /// </summary>
    void AttackFunction()
    {
        Anim.SetLayerWeight(1,1);
        Anim.SetInteger("Attack",1);
         if(P.GetComponent<Player>().IsGoldenForm)
            {
                ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
            WasAttacked = true;
            return;
            }
        Body.velocity = new Vector2(0,0);
        TempoAttack += Time.deltaTime;
        // Shows the muzzle sprite as a wind-up before the shot at 1 s.
        if(TempoAttack >=0.25f)
        {
            ShootPoint.GetComponent<SpriteRenderer>().enabled = true;
            if(P.GetComponent<Player>().IsGoldenForm)
            {
                AttackN = 0;
                ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
                TempoAttack = 0;
                Attack = false;
                Idle = true;
            }
        }
        // With BossNumber 3 this fires once; with BossNumber 1 it fires three shots.
        if((TempoAttack >=1) && (AttackN <4-BossNumber))
        {
            TempoAttack = 0;
            AttackN++;
             float Angulo = Mathf.Atan2(P.transform.position.y - ShootPoint.position.y,
                 P.transform.position.x - ShootPoint.position.x)*Mathf.Rad2Deg;
            Rotacao = Quaternion.Euler(0, 0, Angulo);
            // Slerp clamps t to 1, so a t of 40 snaps the muzzle straight to the aim angle.
            ShootPoint.rotation = Quaternion.Slerp(ShootPoint.rotation,Rotacao, 40);
            GameObject Thisbullet = ParaliserBullet;
            GameObject PersecutorBullet = ParaliserBullet;
            // The first two shots spawn paralyser bullets with a push of 700 along the muzzle; the
            // third, reachable only when BossNumber is 1, spawns a persecutor ball and is given no
            // force here.
            if(AttackN<3){
            Thisbullet = Instantiate(ParaliserBullet,ShootPoint.position, ShootPoint.rotation);}
            if(AttackN>=3){
            PersecutorBullet = Instantiate(PersecutorBall,ShootPoint.position, ShootPoint.rotation);}
            Thisbullet.GetComponent<Rigidbody2D>().AddForce(Thisbullet.transform.right*700);
        }
            // Volley done: clears the attack animation and muzzle and returns to Idle with
            // counters reset.
            if(AttackN>=4-BossNumber)
            {
                Anim.SetLayerWeight(1,0);
                Anim.SetInteger("Attack",0);
                AttackN = 0;
                ShootPoint.GetComponent<SpriteRenderer>().enabled = false;
                TempoAttack = 0;
                Attack = false;
                Idle = true;
            }
    }
    /// <summary>
    /// Sets the Animation parameter from horizontal velocity relative to the player: 2 when moving
    /// away, 1 when moving toward, unchanged when velocity x is 0 or the x positions match.
    /// </summary>
    void AnimationMove()
    {
        if(transform.position.x > P.transform.position.x)
        {
            if(Body.velocity.x > 0)
            {Anim.SetLayerWeight(1,0);Anim.SetInteger("Animation", 2);}
            if(Body.velocity.x < 0) 
            {Anim.SetLayerWeight(1,0);Anim.SetInteger("Animation", 1);}
        }
        if(transform.position.x < P.transform.position.x)
        {
            if(Body.velocity.x < 0)
            {Anim.SetLayerWeight(1,0);Anim.SetInteger("Animation", 2);}
            if(Body.velocity.x > 0) 
            {Anim.SetLayerWeight(1,0);Anim.SetInteger("Animation", 1);}
        }
    }
}
