/*
 * Drives an enemy that patrols between walls and makes a leaping attack once the player stays in
 * its trigger after the enemy has walked for over a second. Update reads the wall and floor
 * linecasts, handles the freeze and the one-time death effects, and chooses between Walk and
 * Attack. FixedUpdate moves the body and steps the attack by the TimeAttack timer. The attack
 * winds up facing the player, leaps with its PolygonCollider2D off, turns on ColliderAttack after
 * landing, then waits over a second on the ground before resetting and clearing PlayerPresence.
 */
using System;
using UnityEngine;

public class StrongMonster : MonoBehaviour {

	public bool Stoped;
	public Animator Anim;
	public Rigidbody2D Body;
	private bool WallA;
	private bool WallB;
	private bool GroundA;
	private bool GroundB;
	[HideInInspector]public bool Walk;
	private float TimeWalk;
	private bool Attack;
	[HideInInspector]public bool Death;
	private GameObject Player;
	public GameObject ColliderAttack;
	public GameObject Burst;
	private bool PlayerPresence;
	public Transform WallCheck;
	public Transform WallCheck2;
	public Transform FloorCheck;
	public Transform FloorCheck2;
	private float TimeAttack;
	private float TimeAttackLimit;
	public AnimationCurve CurveAttack;
	private int Direction;
	/// <summary>
	/// 0 starts the enemy moving right (Direction 1, sprite x-scale -1); any other value starts it
	/// moving left, and Stoped forces left as well.
	/// </summary>
	public int InitialDirection;
	/// <summary>
	/// Height recorded during the wind-up; the leap is pushed only while the body is still at
	/// exactly this height.
	/// </summary>
	private Vector3 GroundPosition;
	[HideInInspector]public bool Frozed;
	private float FrozedTime;
	[HideInInspector] public float MaxFrozedTime;

	public AudioClip SoundDeath;
	public AudioClip[] SoundHit;

	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player");
		ColliderAttack.SetActive(false);
		if(InitialDirection == 0){
			gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
			Direction = 1;
		}else{
			Direction = -1;
			gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
		}

		if(Stoped == true){
			Direction = -1;
			gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// While frozen the enemy is untagged, tinted and stopped, with its attack collider off. In
		// the last second it shakes 0.05 units left on even tenths of FrozedTime and right on odd
		// ones.
		if(Frozed == true){
			Anim.transform.Find("Body").gameObject.tag = "Untagged";
			Anim.GetComponent<SpriteRenderer>().material.color = new Color(0f,0.72f,1f,1f);
			
			Walk = false;
			Attack = false;
			ColliderAttack.SetActive(false);
			Anim.speed = 0f;
			Body.velocity = new Vector2(0f,0f);
			FrozedTime += Time.deltaTime;
			if(FrozedTime > MaxFrozedTime - 1f){
				if((Math.Round(FrozedTime,1)*10)%2 == 0){
					transform.position = new Vector3(transform.position.x - 0.05f,transform.position.y,transform.position.z);
				}else{
					transform.position = new Vector3(transform.position.x + 0.05f,transform.position.y,transform.position.z);
				}
			}
			if(FrozedTime > MaxFrozedTime){
				FrozedTime = 0f;
				Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f,1f,1f,1f);
				Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
				// Thawing resumes patrol only for a monster that is not Stoped, and any attack
				// restarts from 0.
				Walk = !Stoped;
				TimeAttack = 0f;
				Anim.speed = 1f;
				Frozed = false;
			}
		}

		// The wall checks hit Ground or EnemyWall, while the floor checks hit only Ground.
		if(Physics2D.Linecast(transform.position, WallCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, WallCheck.position, 1 << LayerMask.NameToLayer("EnemyWall"))){
			WallA = true;
		}else{
			WallA = false;
		}

		if(Physics2D.Linecast(transform.position, WallCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, WallCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall"))){
			WallB = true;
		}else{
			WallB = false;
		}

		if(Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground"))){
			GroundA = true;
		}else{
			GroundA = false;
		}

		if(Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground"))){
			GroundB = true;
		}else{
			GroundB = false;
		}

		if(Death == true){
			
			// The active LifePoint child acts as a once-only guard: it is deactivated after the
			// burst, sound and loot, while the velocity stop and the 0.25 s destroy repeat each
			// frame.
			if(transform.Find("LifePoint").gameObject.activeSelf == true){
						GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
						GameObject.Find("BarEnemy").transform.position = new Vector3(1000,1000,0);
						Instantiate(Burst, transform.position, transform.rotation);
						GameObject Sound = new GameObject();
						Sound.transform.position = transform.position;
						Sound.AddComponent<AudioSource>();
						Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
						Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
						Destroy(Sound,2f);
						gameObject.GetComponent<LootSpawn>().Spawn();
						Walk = false;
						Attack = false;
						transform.Find("LifePoint").gameObject.SetActive(false);
			}
			Anim.SetLayerWeight(1, 0);
			Anim.SetInteger("Walk",0);
			Body.velocity = new Vector2(0,0);
			Destroy(gameObject,0.25f);
		}

		if(PlayerPresence == false && Death == false && Stoped == false && Frozed == false){
			Walk = true;
		}
		// An attack starts only when none is running (TimeAttack 0) and the monster has walked for
		// over 1 s since the last one.
		if(PlayerPresence == true && TimeAttack == 0 && Death == false && TimeWalk > 1f && Frozed == false){
			Walk = false;
			Attack = true;
		}
	}

	void FixedUpdate () {
		// TimeWalk counts on every fixed step and is reset when an attack ends.
		TimeWalk += Time.deltaTime;
		if(Walk == true){
			if(WallA){
				gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
				Direction = 1;
			}
			// WallB is checked after WallA, so when both walls are hit the monster heads left.
			if(WallB){
				Direction = -1;
				gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
			}
			Body.velocity = new Vector2(3*Direction,Body.velocity.y);
			Anim.SetInteger("Walk", 1);
			Anim.SetLayerWeight(1, 0);
		}
		if(Attack == true){
			if(TimeAttack == 0){
				Anim.SetInteger("Attack", 1);
				Anim.SetLayerWeight(1, 1);
			}
			Anim.SetLayerWeight(1, 1);
			// Wind-up from 0.01 to 0.5 s: the monster stands still, faces the player and records
			// its height.
			if(TimeAttack < 0.5f && TimeAttack > 0.01f){
				Body.velocity = new Vector2(0,Body.velocity.y);
				Anim.SetInteger("Attack", 0);
				if(Player.transform.position.x >= gameObject.transform.position.x){
					gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
					Direction = 1;
				}else{
					gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
					Direction = -1;
				}
				GroundPosition = transform.position;
			}
			// From 0.5 to 1 s the collider is off and the leap velocity (14 sideways, 35 up) is
			// applied again each step until the height changes; from 0.6 s, touching the floor
			// turns the collider back on.
			if(TimeAttack >= 0.5f && TimeAttack < 1f){
				if(GroundPosition.y == transform.position.y){
					GetComponent<PolygonCollider2D>().enabled = false;
					if(Direction == -1 || Direction == 1){
						Body.velocity = new Vector2(14f*Direction,35f);
					}
				}
				if(TimeAttack >= 0.6f){
					if(GroundB || GroundA){
						GetComponent<PolygonCollider2D>().enabled = true;
					}
				}
			}
			// From 1 s, each grounded step turns on ColliderAttack and stops sideways motion.
			if(TimeAttack >= 1){
				if(GroundB || GroundA){
					GetComponent<PolygonCollider2D>().enabled = true;
					ColliderAttack.SetActive(true);
				Body.velocity = new Vector2(0,Body.velocity.y);
				Anim.SetInteger("Attack", 1);
				}
			}
			TimeAttack = TimeAttack + Time.deltaTime;
			// After 2 s, TimeAttackLimit counts only grounded time and the attack ends once it
			// passes 1 s, so an attack lasts at least 3 s. Resetting TimeWalk and PlayerPresence
			// makes the monster walk for at least 1 s before the trigger can start another attack.
			if(TimeAttack >= 2f ){
				if(GroundB || GroundA){
					TimeAttackLimit = TimeAttackLimit+Time.deltaTime;
					if(TimeAttackLimit > 1f){
						ColliderAttack.SetActive(false);
						Attack = false;
						TimeWalk = 0;
						TimeAttack = 0f;
						TimeAttackLimit = 0;
						PlayerPresence = false;
						Anim.SetInteger("Attack", 1);
					}
				}
			}
		}
	}

	void OnTriggerStay2D (Collider2D other) {
		// Presence is ignored until TimeWalk passes 1 s.
		if(other.gameObject.tag == "Player" && TimeWalk > 1f){
			PlayerPresence = true;
		}
		}
}
