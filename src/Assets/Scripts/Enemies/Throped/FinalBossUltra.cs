/*
 * Drives a boss that cycles through phases chosen by Behaviour: laser, idle, circles summoned at
 * the player, and a jump-and-hover flame attack that leads back to the laser. Update runs the
 * ground probes and calls the current phase method. Each phase advances the shared TimeAttack
 * timer and, when done, resets it to 0 and sets the next Behaviour. When Death is set, movement
 * stops, a TransformationEffect is spawned once and linked back to this object, and the player is
 * put into Talking. FixedUpdate separately drives a timed walk while Walk is true.
 */
using UnityEngine;

public class FinalBossUltra : MonoBehaviour {

	public int Lv;
	public bool Stoped;
	public Animator Anim;
	public Rigidbody2D Body;
	bool GroundC;
	bool GroundA;
	bool GroundB;
	[HideInInspector]
	public bool Walk;
	[HideInInspector]
	public bool Death;
	
	GameObject P;
	
	
	public GameObject ColliderAttack;
	public GameObject Burst;
	public GameObject MagicBall;

	
	private bool PlayerPresence;
	public Transform FloorCheck;
	public Transform FloorCheck2;
	public Transform FloorCheck3;
	/// <summary>
	/// Current phase: 0 idle, 1 hand command, 2 ground flame, 3 laser, -10 after death; Start
	/// begins at 3.
	/// </summary>
	int Behaviour;
			float TimeIdle;
			/// <summary>
			/// Exactly 0 marks a phase's first frame, so each phase method does its setup only then
			/// and resets the timer to 0 when it hands over.
			/// </summary>
			float TimeAttack;
			float TimeWalk;
			int AttackAtual;
			int Direction;
			[HideInInspector]
			public GameObject DownShootPoint;
			public int InitialDirection;
			public Transform Attack03;
			float HandComandID;
			public GameObject SkullsCircle;
			public GameObject BarrerCircle;
			public GameObject BigBarrerCircle;
			int NShoot;
			int NSpawn;
			public GameObject FlameEmiter;
			float TFlameEmiter;
			public GameObject Laser;
			float TimeDeath;
			public GameObject TransformationEffect;
	/// <summary>
	/// Nonzero while the hit flash runs; Update keeps calling TackingDamage until it returns to 0.
	/// </summary>
	public float TimeDamage;
	int NDamage;
	// Use this for initialization
	void Start () {
	Laser = transform.Find("Laser").gameObject;
	Laser.SetActive(false);
	P = GameObject.FindGameObjectWithTag("Player");
	ColliderAttack.SetActive(false);
	DownShootPoint = transform.Find("Sprites/DownShootPoint").gameObject;
	Attack03 = transform.Find("Sprites/Attack03");
        // InitialDirection 0 faces right (child scale -1, Direction 1), any other value faces
        // left, and Stoped forces left either way.
        if(InitialDirection==0)
		{
	    gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
		Direction = 1;
		}
		else
		{
		Direction = -1;
		gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
		}
	    if(Stoped)
		{
		Direction=-1;
		gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
		}
	    Behaviour = 3;
	}
	
	// Update is called once per frame
	
			void Update () 
			{
			
	   if(Death)
		{
		Behaviour = -10;
		Body.velocity = new Vector2(0f,0f);
		// TimeDeath grows after the first death frame, so the effect is spawned only once.
		if(TimeDeath == 0f)
		{
		GameObject TE = Instantiate (TransformationEffect, transform.position, transform.rotation);
		TE.GetComponent<TransformationEffect>().FirstForm = gameObject;
		}
		Anim.SetLayerWeight(1,0f);
		Anim.Play("Idle",0,0f);
		P.GetComponent<Player>().Talking = true;
		TimeDeath = TimeDeath+Time.deltaTime;
		Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f,0f,0f);
		}
	
	     if(TimeDamage != 0f&&!Death)
	     {
	     TackingDamage();
	     }
	    if(!Death)
		{
		// A probe counts as touching when the line from the centre to it hits the Ground or
		// EnemyWall layer.
		if(Physics2D.Linecast(transform.position, FloorCheck.position,1<<LayerMask.NameToLayer("Ground"))||Physics2D.Linecast(transform.position, FloorCheck.position,1<<LayerMask.NameToLayer("EnemyWall")))
		 {
		 GroundA = true;
		 }
		 else
		{
		  GroundA = false;
		} 
		  if(Physics2D.Linecast(transform.position, FloorCheck2.position,1<<LayerMask.NameToLayer("Ground"))||Physics2D.Linecast(transform.position, FloorCheck2.position,1<<LayerMask.NameToLayer("EnemyWall")))
		 {
		 GroundB = true;
		 }
		 else
		{
		  GroundB = false;
		} if(Physics2D.Linecast(transform.position, FloorCheck3.position,1<<LayerMask.NameToLayer("Ground"))||Physics2D.Linecast(transform.position, FloorCheck3.position,1<<LayerMask.NameToLayer("EnemyWall")))
		 {
		 GroundC = true;
		 }
		 else
		{
		  GroundC = false;
		}
		// These are separate ifs, so a phase that hands over runs its successor in the same frame;
		// idle flows straight into hand command, hand command into ground flame, and ground flame
		// into laser, but laser into idle waits a frame.
		if(Behaviour == 0)
			Idle();
		if(Behaviour == 1)
			HandComandAttack();
		if(Behaviour == 2)
			GroundFlame();
		if(Behaviour == 3)
			LaserAttack();	
		    }
		
			}
	void FixedUpdate()
	{
	if(Walk)
			{
			TimeWalk+=Time.deltaTime;
	      
		
		 // If both probes touch, GroundB is applied last and the boss turns left.
		 if(GroundA)
		 {
		 gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
		Direction = 1;		
		 }
		  if(GroundB)
		 {
		 Direction = -1;			
		gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
		}
		Body.velocity = new Vector2(3f * Direction,Body.velocity.y);
		Anim.SetInteger ("Walk", 1);
		Anim.SetLayerWeight(1,0f);
		if(TimeWalk>3f)
		{
		TimeWalk=0f;
		Walk=false;
		
		
		    Anim.SetInteger ("Attack", 0);
		     // Integer Random.Range excludes the maximum, so this picks 1 or 2.
		     AttackAtual = Random.Range(1,3);
		
		} 
			}
		
	}
	void Idle()
	{
	 if(P.transform.position.x>=gameObject.transform.position.x)
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
	 Direction = 1;
	 }
	 else
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
	 Direction = -1;
	 }
		Body.velocity = new Vector2(0f,0f);

	TimeIdle+=Time.deltaTime;
	// After 3 seconds of standing and facing the player, moves on to the hand command phase.
	if(TimeIdle>3f)
	{
	Anim.SetLayerWeight(1,0f);
	Anim.Play("Idle",0,0f);
	TimeIdle=0f;
	Behaviour=1;
			} 
		
		
	
	}
	void LaserAttack()
	{
	// Timeline: 0 to 1 second charge with the hitbox off, 1 to 1.5 hitbox on, 1.5 to 1.62 end
	// clip, then hide the laser and go idle.
	if(TimeAttack==0f)
	{
	Anim.SetLayerWeight(1,1f);
	Anim.Play("HandComand",1,0f);

	 if(P.transform.position.x>=gameObject.transform.position.x)
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
	 Direction = 1;
	 }
	 else
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
	 Direction = -1;
	 }



	Laser.GetComponent<BoxCollider2D>().enabled=false;
	Laser.SetActive(true);
	Laser.transform.GetChild(0).GetComponent<Animator>().Play("SmallLaser",0,0f);
	}
	TimeAttack+=Time.deltaTime;
	if(TimeAttack>=1f&&TimeAttack<1.5f)
	{
	// The hitbox is still off only on the first frame of this window, so the Laser clip starts
	// once instead of restarting every frame.
	if(!Laser.GetComponent<BoxCollider2D>().enabled)
	 Laser.transform.GetChild(0).GetComponent<Animator>().Play("Laser",0,0f);

	Laser.GetComponent<BoxCollider2D>().enabled=true;

	}
	if(TimeAttack>=1.5f)
	{

	// Likewise, EndLaser starts only on the frame the hitbox is still on.
	if(Laser.GetComponent<BoxCollider2D>().enabled)
	    Laser.transform.GetChild(0).GetComponent<Animator>().Play("EndLaser",0,0f);

	Laser.GetComponent<BoxCollider2D>().enabled=false;

		}
	if(TimeAttack>=1.62f)
	{
	Anim.SetLayerWeight(1,0f);
		Laser.SetActive(false);
	Laser.GetComponent<BoxCollider2D>().enabled=false;

		TimeAttack=0f;
		Behaviour = 0;
	}
		
	
	}
	void GroundFlame()
	{
	if(TimeAttack==0f)
	{
	 if(P.transform.position.x>=gameObject.transform.position.x)
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
	 Direction = 1;
	 }
	 else
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
	 Direction = -1;
	 }
	TFlameEmiter = 0f;
	
	Anim.SetLayerWeight(1,1f);
	Anim.Play("JumpToGFlame",1,0f);
		// Jumps toward the object named Center at 20 horizontally and 40 upward.
		if(transform.position.x>GameObject.Find("Center").transform.position.x)
		{
		Body.velocity = new Vector2(-20f,40f);
		}
		else
		{
		
		Body.velocity = new Vector2(20f,40f);
	}
		}
	TimeAttack+=Time.deltaTime;
		// While above Center and under 3 seconds, the boss hangs with zero velocity and gravity;
		// TFlameEmiter records the first hover time, so the emitter activates half a second later.
		if(transform.position.y>GameObject.Find("Center").transform.position.y&&TimeAttack<3f)
		
		{
		if(!FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated&&TFlameEmiter==0f)
		{
	    TFlameEmiter = TimeAttack;
		Anim.SetLayerWeight(1,1f);
		Anim.Play("GroundFlame",1,0f);
		}
		if(TimeAttack>TFlameEmiter+0.5f)
		FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated = true;
		Body.velocity = new Vector2(0f,0f);
		Body.gravityScale=0f;
		
		}
		// Gravity returns only after 6 seconds, so the boss stays hanging from 3 to 6 seconds.
		if(TimeAttack>6f)
		{
		FlameEmiter.GetComponent<FlameEmiterFBoss>().Activated = false;
		Anim.SetLayerWeight(1,1f);
		Anim.Play("Falling",1,0f);
		Body.gravityScale=10f;

		}
		// Once past 3 seconds, FloorCheck3 touching ground ends the phase and starts the laser.
		if(TimeAttack>3f&&GroundC)
		{
		Anim.SetLayerWeight(1,0f);
		TimeAttack=0f;
		Behaviour = 3;
		
		}
				
				
		
	
	}
	void HandComandAttack()
		{
		
		if(TimeAttack==0f)
	{
    if(P.transform.position.x>=gameObject.transform.position.x)
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1f,1f);
	 Direction = 1;
	 }
	 else
	 {
	 gameObject.transform.GetChild(0).transform.localScale = new Vector2(1f,1f);
	 Direction = -1;
	 }
	NSpawn=0;
	Body.velocity = new Vector2(0f,0f);
	Anim.SetLayerWeight(1,1f);
	Anim.Play("HandComand",1,0f);
	HandComandID=Random.value;
	}
	    TimeAttack+=Time.deltaTime;
		HandComandID=1f;
		if(HandComandID<=0.5f)
		{
		if(NSpawn<1&&TimeAttack>0.5f)
		{
		Instantiate (SkullsCircle,  P.transform.position, transform.rotation);
		     NSpawn++;
		}
		if(TimeAttack>=1f)
		{
		TimeAttack=0f;
		return;
		}
		}
		// Spawns BarrerCircle at the player after 0.5 seconds, then BigBarrerCircle 0.5 seconds
		// later, then switches to ground flame after 2 more seconds, about 3 seconds in all.
		// Restarting the timer at 0.00001 rather than 0 avoids re-running the first-frame setup.
		if(HandComandID>0.5f)
		{
		if(NSpawn<1&&TimeAttack>0.5f)
		{
		Instantiate (BarrerCircle,  P.transform.position, transform.rotation);
		TimeAttack=0.00001f;
		NSpawn++;
		}
		if(NSpawn==1&&TimeAttack>0.5f)
		{
		NSpawn++;
		TimeAttack=0.00001f;
		Instantiate (BigBarrerCircle,  P.transform.position, transform.rotation);
		}
		if(TimeAttack>2f)
		{
		Behaviour = 2;
		TimeAttack=0f;
		NSpawn=0;
		return;
		}
		
		}
		}
		public void TackingDamage()
	{
		// Alternates white and red every 0.1 seconds, using blue 1 to detect white. After three
		// toggles (red, white, red) it forces white and zeroes TimeDamage, ending the flash after
		// about 0.3 seconds; 0.00001 keeps the timer nonzero in between.
		TimeDamage+=Time.deltaTime;
		if(TimeDamage>=0.1f)
		{
			if(Anim.gameObject.GetComponent<SpriteRenderer>().color.b==1)
			{
				Anim.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
			}
			else
			{
				Anim.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			}
			TimeDamage=0.00001f;
			NDamage++;
			if(NDamage>2)
			{
				NDamage=0;
				TimeDamage=0;
				Anim.gameObject.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			}
		}
	}
		void OnTriggerStay2D(Collider2D other)
	{
		// Counts the player only after more than one second of walking.
		if(other.gameObject.tag =="Player"&&TimeWalk>1f)
		PlayerPresence = true;
	}	
		
}
