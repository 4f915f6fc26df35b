/*
 * Tracks a spitter's hit points and handles trigger contact: ice bursts freeze the linked Spitter,
 * while fireballs and player attacks play a hit sound, subtract the player's damage and refresh
 * the enemy life bar. Update runs a half-second hit cooldown and marks the Spitter dead once life
 * runs out.
 */
using UnityEngine;

public class SpitterBody : MonoBehaviour {

	public Spitter Spi;
	public int Life;
	public bool ReciveHit;
	private float TimeHit;
	private int MaxLife;

	// Use this for initialization
	void Start () {
		// Only levels 0 and 2 set life here; other levels keep the existing Life and a MaxLife of
		// 0.
		if(Spi.Lv == 0){
			Life = 2;
			MaxLife = 2;
		}
		if(Spi.Lv == 2){
			Life = 3;
			MaxLife = 3;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A hit sets TimeHit to 0.0001, so it grows each frame until 0.5 seconds pass, then
		// returns to 0, which allows melee hits again.
		if(TimeHit < 0.5f && TimeHit != 0){
			TimeHit = TimeHit + Time.deltaTime;
		}else{
			TimeHit = 0;
		}

		// Checking Death first makes this fire once.
		if(Life <= 0 && Spi.Death == false){
			Spi.Death = true;
			Spi.Attack = true;
		}
	}

	void OnTriggerStay2D (Collider2D other) {
		if(other.gameObject.tag == "IceBurst"){
			Spi.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
			Spi.Frozed = true;
		}
		if(other.gameObject.tag == "FireBall"){
			Spi.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			Spi.GetComponent<AudioSource>().PlayOneShot(Spi.SoundHit[UnityEngine.Random.Range(3,6)]);
			// Fireballs ignore the cooldown but still start it.
			TimeHit = 0.0001f;
			other.GetComponent<FireBall>().DestroyEffect();
			Destroy(other.gameObject);
			Instantiate(Spi.Burst, transform.position, transform.rotation);
			Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
			GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,MaxLife,Spi.gameObject);
		}
		if(other.gameObject.tag == "PlayerAttack" && TimeHit == 0){
			Spi.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
			Spi.GetComponent<AudioSource>().PlayOneShot(Spi.SoundHit[UnityEngine.Random.Range(0,3)]);
			TimeHit = 0.0001f;
			Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
			GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,MaxLife,Spi.gameObject);
		}
		
	}
}
