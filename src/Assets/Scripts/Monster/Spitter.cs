/*
 * Drives a patrolling enemy that walks back and forth and stops to shoot a bullet at the player
 * while the player stands inside its trigger. It can also be frozen for a set time, and it plays
 * its death effects once. Update refreshes the ground checks, handles the freeze and death states
 * and sets the Walk and Attack flags. FixedUpdate moves the body while Walk is set, and
 * AttackFunction runs the timed shot. The trigger callbacks set PlayerPresence, which starts an
 * attack and is cleared when each shot cycle ends.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Spitter : MonoBehaviour {

	public int Lv;
	public Animator Anim;
	public GameObject Player;
	public GameObject Bullet;
	public GameObject ShooterPoint;
	public GameObject Burst;
	[HideInInspector]public bool Attack;
	[HideInInspector]public bool Walk;
	[HideInInspector]public bool Death;
	[HideInInspector]public bool PlayerPresence;
	private bool Shooted;
	private float TempoAttack;
	public Transform FloorCheck;
	public Transform FloorCheck2;
	private bool GroundA;
	private bool GroundB;
	/// <summary>
	/// 1 means moving right and -1 left; the sprite child's x-scale is kept at the opposite sign,
	/// -1 while Direction is 1.
	/// </summary>
	private int Direction;
	public Rigidbody2D Body;
	[HideInInspector]public bool Frozed;
	private float FrozedTime;
	[HideInInspector] public float MaxFrozedTime;

	public AudioClip SoundDeath;
	public AudioClip[] SoundHit;

	void Start () {

		ShooterPoint = transform.Find("Sprites/Shooter").gameObject;
		Player = GameObject.FindGameObjectWithTag("Player");
		gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
		Direction = 1;
	}
	
	// Update is called once per frame
	void Update () {

		// While frozen, the body child is untagged, the sprite is tinted, animation and movement
		// stop, and FrozedTime counts up to MaxFrozedTime.
		if(Frozed == true){
			Anim.transform.Find("Body").gameObject.tag = "Untagged";
			Anim.GetComponent<SpriteRenderer>().material.color = new Color(0f,0.72f,1f,1f);
			
			Walk = false;
			Attack = false;
			Anim.speed = 0f;
			Body.velocity = new Vector2(0f,0f);
			FrozedTime += Time.deltaTime;
			// In the last second of the freeze the enemy shakes: FrozedTime rounded to tenths and
			// times 10 picks the side, so 2.2 moves it 0.05 left and 2.3 moves it 0.05 right.
			if(FrozedTime > MaxFrozedTime - 1f){
				if((Math.Round(FrozedTime,1)*10)%2 == 0){
					transform.position = new Vector3(transform.position.x - 0.05f,transform.position.y,transform.position.z);
				}else{
					transform.position = new Vector3(transform.position.x + 0.05f,transform.position.y,transform.position.z);
				}
			}
			// Thawing restores the tint, the EnemyAttack tag and the animation speed, and restarts
			// patrol with a fresh shot cycle.
			if(FrozedTime > MaxFrozedTime){
				FrozedTime = 0f;
				Anim.GetComponent<SpriteRenderer>().material.color = new Color(1f,1f,1f,1f);
				Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
				Walk = true;
				TempoAttack = 0f;
				Shooted = false;
				Anim.speed = 1f;
				Frozed = false;
			}
		}

		// GroundA is true when the line to FloorCheck crosses the Ground or EnemyWall layer;
		// FixedUpdate turns the enemy around whenever it is set.
		if(Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall"))){
			GroundA = true;
		}else{
			GroundA = false;
		}

		if(Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall"))){
			GroundB = true;
		}else{
			GroundB = false;
		}

		if(Death == true){
			
			// The enabled LootSpawn component acts as a once-only guard. It is disabled after the
			// first pass, so the burst, sound and loot happen once even though Update keeps
			// reaching this block until the object is destroyed 0.25 s later.
			if(gameObject.GetComponent<LootSpawn>().enabled == true){
						
						GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
						GameObject.Find("BarEnemy").transform.position = new Vector3(1000,1000,0);
						Instantiate(Burst, transform.position, transform.rotation);
						// The death sound plays from a temporary object removed after 2 s, so it
						// outlives the enemy.
						GameObject Sound = new GameObject();
						Sound.transform.position = transform.position;
						Sound.AddComponent<AudioSource>();
						Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
						Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
						Destroy(Sound, 2f);
						gameObject.GetComponent<LootSpawn>().Spawn();
						gameObject.GetComponent<LootSpawn>().enabled = false;
			}
			Attack = false;
			Anim.SetLayerWeight(1, 0);
			Destroy(gameObject,0.25f);
		}

		if(Player && Frozed == false){
			if(PlayerPresence == true){
				Attack = true;
			}
		}

		if(PlayerPresence == false && Attack == false && Frozed == false){
			Walk = true;
		}

		if(Attack == true && Frozed == false){
			AttackFunction();
		}

		
	}

	void FixedUpdate () {
		if(Walk == true){
			if(GroundA){
				// Scale and Direction are negated together on each fixed step where GroundA is
				// true, keeping the sprite facing the way it moves.
				gameObject.transform.GetChild(0).transform.localScale = new Vector2(gameObject.transform.GetChild(0).transform.localScale.x * -1,1);
				Direction = Direction*-1;
			}
			Body.velocity = new Vector2(3*Direction,Body.velocity.y);
			Anim.SetInteger("Attack", 1);
			Anim.SetLayerWeight(1, 1);
		}
	}

	
	void AttackFunction(){
		Walk = false;
		Body.velocity = new Vector2(0,Body.velocity.y);
		// For the first 0.1 s of the cycle the enemy turns to face the player; after that the
		// shoot animation runs.
		if(TempoAttack < 0.1f){
			Anim.SetInteger("Attack", 0);
			if(Player.transform.position.x < gameObject.transform.position.x){
				gameObject.transform.GetChild(0).transform.localScale = new Vector2(1,1);
				Direction = -1;
			}else{
				gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1,1);
				Direction = 1;
			}
		}else{
			Anim.SetLayerWeight(1, 1);
			Anim.SetInteger("Attack", 2);
		}
		TempoAttack = TempoAttack + Time.deltaTime;
		// At 1 s exactly one bullet is spawned, guarded by Shooted, and it takes the negated
		// sprite scale.
		if(TempoAttack >= 1f){
			if(Shooted == false){

				GameObject Shoot = Instantiate(Bullet, ShooterPoint.transform.position, ShooterPoint.transform.rotation);
				Shoot.transform.localScale = gameObject.transform.GetChild(0).transform.localScale * -1;
				Shooted = true;

			}
			// At 1.65 s the cycle resets. Clearing PlayerPresence means the next attack needs
			// OnTriggerStay2D to report the player again.
			if(TempoAttack > 1.65f){
				Shooted = false;
				Anim.SetInteger("Attack", 0);
				TempoAttack = 0;
				PlayerPresence = false;
				Walk = true;
				Attack = false;
			}
		}
	}

	void OnTriggerStay2D (Collider2D other) {
		if(other.gameObject.tag == "Player"){
			PlayerPresence = true;
		}
		
	}

	void OnTriggerExit2D (Collider2D other) {
		if(other.gameObject.tag == "Player"){
			PlayerPresence = false;
		}
	}
}
