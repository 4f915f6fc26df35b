/*
 * Drives an enemy that never walks: it turns to face the player and attacks after the player has
 * stayed in its trigger for half a second. Update runs the frozen state, the one-time death
 * effects and the presence timer that raises Attack. FixedUpdate turns it toward the player and
 * plays the timed swing. Death and Frozed are public, and other code can set them; the next Update
 * acts on them.
 */
using UnityEngine;

public class HugeWarrior : MonoBehaviour {

	public Animator Anim;
	public Rigidbody2D Body;
	[HideInInspector]
	public bool Defense;
	bool Attack;
	[HideInInspector]
	public bool Death;
	GameObject Player;
	public GameObject ColliderAttack;
	public GameObject Burst;
	bool PlayerPresence;
	/// <summary>
	/// A non-zero value means the 0.5 s wind-up is running. OnTriggerStay2D seeds it with 0.0001,
	/// and Update counts it up.
	/// </summary>
	public float PresenceTime;
	float TimeAttack;
	int Direction;
  [HideInInspector]
  public bool Frozed;
  float FrozedTime;
  [HideInInspector]
  public float MaxFrozedTime;
  public AudioClip SoundDeath;
	public AudioClip[] SoundHit;

	private void Start() {
		Defense = true;
		Player = GameObject.FindGameObjectWithTag("Player");
		ColliderAttack.SetActive(false);
	}
	
	void Update() {

    if (Frozed) {

      Anim.transform.Find("Body").gameObject.tag = "Untagged";
      
      Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
      
      Attack = false;
      ColliderAttack.SetActive(false);

      Anim.speed = 0f;
      Body.velocity = new Vector2(0, 0);

      FrozedTime += Time.deltaTime;

      // In the last second of the freeze the body jitters 0.05 units left or right each frame, by
      // the parity of the time rounded to tenths. With MaxFrozedTime 3, the jitter starts after 2
      // s.
      if (FrozedTime > MaxFrozedTime-1) {
        if (System.Math.Round(FrozedTime,1)*10 % 2 == 0) {          
          transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
        } else {
          transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
        }
      }


      if (FrozedTime > MaxFrozedTime) {
        FrozedTime = 0;
        Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);

        // Restores the tag that was cleared when the freeze began.
        Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";

        TimeAttack = 0;
        Anim.speed = 1f;
        Frozed = false;
      }

    }

    if (Death) {
      
      // The LifePoint child is destroyed at the end of this block, so the bar reset, burst, sound
      // and loot happen only on the first dead frame.
      if (transform.Find("LifePoint")) {
        GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
        GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
        Instantiate(Burst, transform.position, transform.rotation);
        GameObject Sound = new GameObject();
        Sound.transform.position = transform.position;
        Sound.AddComponent<AudioSource>();
        Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
        Destroy(Sound, 2f);
        gameObject.GetComponent<LootSpawn>().Spawn();
        
        Destroy(transform.Find("LifePoint").gameObject);
      }
      Defense = false;
      Attack = false;
      Anim.SetLayerWeight(1, 0);
      Anim.SetInteger("Walk", 0);
      Body.velocity = new Vector2(0, 0);
      Destroy(gameObject, 0.25f);
    }

		// Counting pauses while attacking or frozen. At 0.5 s the timer returns to 0, so the
		// trigger can start a new wind-up during the swing, and that wind-up counts once the swing
		// ends.
		if (PresenceTime != 0 && !Attack && !Death && !Frozed) {
			PresenceTime += Time.deltaTime;
			if (PresenceTime > 0.5f) {
				PresenceTime = 0;
				Attack = true;
				TimeAttack = 0.001f;
			}
		}
	}

	private void FixedUpdate() {
		if (!Attack && Player && !Frozed) {
			Defense = true;
			Anim.SetInteger("Animation", 0);

			if (Player.transform.position.x > gameObject.transform.position.x) {
				gameObject.transform.localScale = new Vector3(-1,1,1);
			} else {
      			gameObject.transform.localScale = new Vector3(1,1,1);
			}
		}
			
		if (Attack) {

			TimeAttack += Time.deltaTime;

			Body.velocity = new Vector2(0, Body.velocity.y);
			Anim.SetInteger("Animation", 1);
			// In one swing, Defense drops at 0.2 s, the hitbox is live from 1.0 to 1.1 s, and the
			// attack ends at 1.8 s.
			if (TimeAttack >= 0.2f) {
				Defense = false;
			}
			if (TimeAttack >= 1f) {
				ColliderAttack.SetActive(true);
			}
			if (TimeAttack >= 1.1f) {
				ColliderAttack.SetActive(false);
			}
			if (TimeAttack >= 1.8f) {
				Attack = false;
				TimeAttack = 0;
				PlayerPresence = false;
			}
		} 
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.tag == "Player" && PresenceTime == 0) {	
			PlayerPresence = true;
			PresenceTime = 0.0001f;
		}


	}

}
