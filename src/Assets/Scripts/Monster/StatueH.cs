/*
 * Drives a stationary hazard in one of two modes chosen by IsFlameEmit. In flame mode it switches
 * a child FlameEmission on and off in timed burn and pause phases; otherwise it fires a Bullet
 * from its first child at a fixed period, optionally resting after a number of shots. Update acts
 * only while the player exists and is within DistanceCenter of CenterPoint; without a CenterPoint,
 * flames run always and shots fire within 40 units. Both modes warn before acting through
 * BlinkEyes, which shows this object's sprite and flashes it, and TempoEyes is shared between
 * BlinkEyes and the two timers.
 */
using UnityEngine;

public class StatueH : MonoBehaviour {

	public bool HideEyes;
	public bool IgnoreSound;
	public bool IsFlameEmit;
	public GameObject FlameEmiter;
	public float FlameTime;
	public bool RandomFlameTime;
	public float FlameTimeMax;
	public float FlameTimePause;
	public int InitialState;


	public float FrequenceAttack;
	public float DelayFrequenceAttack;
	public bool RandomDelay;
	private float TempoAttack;
	private float TempoEyes;
	private bool Shooted;
	public GameObject CenterPoint;
	public float DistanceCenter;
	public Sprite[] Eyes;
	private GameObject ShootPoint;
	public int BulletType;
	public GameObject Bullet;
	private GameObject Player;
	[HideInInspector]public bool Active;

	public bool HavePause;
	private float TimePause;
	public float TimePauseLimit;
	public int Shots;
	public int InitialShots;
	public int ShotsUntilPause;

	public AudioSource Asource;
	public AudioClip[] FlameSound;

	
	// Use this for initialization
	void Start () {
		// InitialState 0 counts as unset: it defaults the burn to 3 s and starts in the burning
		// state 1, while -1 is the pause state.
		if(InitialState == 0){
			FlameTimeMax = 3;
			InitialState = 1;
		}
		if(transform.Find("FlameEmission")){
			FlameEmiter = transform.Find("FlameEmission").gameObject;
			FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
			FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = false;
			// A random start in [-FlameTimeMax, FlameTimeMax] staggers statues; a negative value
			// lengthens the first burn, so -2 with a 3 s maximum burns for 5 s.
			if(RandomFlameTime == true){
				FlameTime = Random.Range(-FlameTimeMax,FlameTimeMax);
			}
		}
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		ShootPoint = gameObject.transform.GetChild(0).gameObject;
		if(BulletType == 1){
			ShootPoint.GetComponent<Animator>().SetLayerWeight(1,1);
		}
		ShootPoint.SetActive(false);
		Active = true;
		if(RandomDelay == true){
			DelayFrequenceAttack = Random.Range(0,FrequenceAttack);
		}
		// TempoAttack starts at the delay, so the first shot comes FrequenceAttack minus the delay
		// seconds after start.
		TempoAttack = DelayFrequenceAttack;
		// A DistanceCenter of 0 counts as unset and becomes 50.
		if(DistanceCenter == 0){
			DistanceCenter = 50;
		}
		Shots = InitialShots;
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(!Player && GameObject.FindGameObjectWithTag("Player")){
			Player = GameObject.FindGameObjectWithTag("Player");
		}
		if(Active == true && Player){
			if(IsFlameEmit == true){
				if(CenterPoint){
					if(Vector3.Distance(CenterPoint.transform.position, Player.transform.position) < DistanceCenter){
						EmitFlame();
					}
				}
				if(!CenterPoint){
					EmitFlame();
				}
			}else{
				if(CenterPoint){
					if(Vector3.Distance(CenterPoint.transform.position, Player.transform.position) < DistanceCenter){
						AttackFunction();
					}
				}
				if(!CenterPoint && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 40){
					AttackFunction();
				}
			}
		}
	}

	void EmitFlame(){
		if(InitialState == 1){
			// Within 30 units, bursts of 0.5 s or less play FlameSound[1] once from a temporary
			// object at the start of a burn, while longer burns play FlameSound[0] on Asource.
			if(Vector2.Distance(Player.transform.position,transform.position) < 30f && !Asource.isPlaying && IgnoreSound == false){
				if(FlameTimeMax <= 0.5f && FlameTime == 0){
					GameObject Sound = new GameObject();
					Sound.transform.position = transform.position;
					Sound.AddComponent<AudioSource>();
					Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
					Sound.GetComponent<AudioSource>().clip = FlameSound[1];
					Sound.GetComponent<AudioSource>().Play();
					Destroy(Sound,1f);
				}
				if(FlameTimeMax > 0.5f){
					Asource.volume = PlayerPrefs.GetFloat("SFXVolume");
					Asource.clip = FlameSound[0];
					Asource.Play();
				}
			}
			if(Vector2.Distance(Player.transform.position,transform.position) > 30f && Asource.isPlaying){
				Asource.Stop();
			}
			FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
			// FlameTime advances during the burn only while FlameTimePause is nonzero, so with a
			// pause of 0 the flame never turns off.
			if(FlameTimePause != 0){
				FlameTime = FlameTime + Time.deltaTime;
			}
			// The last 0.75 s of a burn flashes the eyes as a warning; before that the statue
			// sprite and StartPoint stay shown.
			if(FlameTime >= FlameTimeMax - 0.75f){
				if(HideEyes == false){
					BlinkEyes();
				}
				
			}else{
				gameObject.GetComponent<SpriteRenderer>().enabled = true;
				FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = true;
			}
			if(FlameTime >= FlameTimeMax && FlameTimePause != 0){
				Asource.Stop();
				FlameEmiter.GetComponent<FlameEmission>().CanEmit = false;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				FlameEmiter.transform.Find("StartPoint").GetComponent<SpriteRenderer>().enabled = false;
				FlameTime = 0;
				InitialState = -1;
				TempoEyes = 0;
				
			}
		}
		// The pause phase counts FlameTime up again, flashes in its last 0.75 s, then re-enables
		// emission. For example, FlameTimeMax 3 and FlameTimePause 2 burn for 3 s with flashing
		// from 2.25 s, then rest for 2 s with flashing from 1.25 s.
		if(InitialState == -1){
			FlameTime = FlameTime + Time.deltaTime;
			if(FlameTime >= FlameTimePause - 0.75f && HideEyes == false){
				BlinkEyes();
			}
			if(FlameTime > FlameTimePause){
				FlameEmiter.GetComponent<FlameEmission>().CanEmit = true;
				gameObject.GetComponent<SpriteRenderer>().enabled = true;
				FlameTime = 0;
				InitialState = 1;
				TempoEyes = 0;
			}
		}
	}

	void AttackFunction(){
		// With HavePause, firing rests once Shots exceeds ShotsUntilPause. Starting from 0 with
		// ShotsUntilPause 2, three shots are fired, then TimePauseLimit seconds pass before Shots
		// returns to 0.
		if(HavePause == true && Shots > ShotsUntilPause){
			TimePause = TimePause + Time.deltaTime;
			if(TimePause > TimePauseLimit){
				Shots = 0;
				TimePause = 0f;
			}
		}else{
			TempoAttack = TempoAttack + Time.deltaTime;
			if(TempoAttack >= FrequenceAttack - 1f && TempoAttack < FrequenceAttack && HideEyes == false){
				BlinkEyes();
			}
			// With hidden eyes TempoEyes still advances during the warning second, because the
			// shot below needs it to be nonzero.
			if(TempoAttack >= FrequenceAttack - 1f && TempoAttack < FrequenceAttack && HideEyes == true){
				TempoEyes = TempoEyes + Time.deltaTime;
			}
			// 0.15 s before the shot the ShootPoint appears and its spawn animation restarts on
			// layer 1.
			if(TempoAttack >= FrequenceAttack - 0.15f && ShootPoint.activeSelf == false){
				ShootPoint.SetActive(true);
				ShootPoint.GetComponent<Animator>().SetLayerWeight(1,1);
				ShootPoint.GetComponent<Animator>().Play("SpawnNormalFlame",1,0);
			}
			// Resetting TempoEyes to 0 limits this to one bullet per cycle; a ShootPoint rotated
			// to exactly 270 degrees marks the AcidBall as vertical.
			if(TempoAttack >= FrequenceAttack && TempoEyes != 0){
				TempoEyes = 0;
				GameObject Shoot = Instantiate(Bullet, ShootPoint.transform.position, ShootPoint.transform.rotation);
				Shoot.transform.localScale = ShootPoint.transform.localScale;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				if(ShootPoint.transform.localEulerAngles.z == 270f){
					Shoot.GetComponent<AcidBall>().vertical = true;
				}
				
			}
			// 0.11 s after the shot the cycle ends: the shot is counted and the ShootPoint hidden.
			if(TempoAttack >= FrequenceAttack + 0.11f){
				Shots++;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				TempoAttack = 0f;
				ShootPoint.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the sprite and makes it transparent while TempoEyes is in 0.1-0.2, 0.3-0.4 and so on
	/// up to 1.0, so it flashes five times in the first second and stays opaque afterwards; 0.35 is
	/// transparent and 0.45 opaque.
	/// </summary>
	void BlinkEyes(){
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		TempoEyes = TempoEyes + Time.deltaTime;
		if((TempoEyes > 0.1f && TempoEyes < 0.2f) || (TempoEyes > 0.3f && TempoEyes < 0.4f) || (TempoEyes > 0.5f && TempoEyes < 0.6f) || (TempoEyes > 0.7f && TempoEyes < 0.8f) || (TempoEyes > 0.9f && TempoEyes < 1.0f)){
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		}else{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		}

	}
}
