/*
 * Keeps a lizard's hit points and pushes each change to the shared BarEnemy health bar. Fire balls
 * and player attacks subtract the player's Damage, ice bursts freeze the lizard, and zero life
 * marks it dead. TimeHit is a short cooldown started by each hit.
 */
using UnityEngine;

public class LizardBody : MonoBehaviour {

	public Lizard Li;
	public int Life;
	public bool ReciveHit;
	float TimeHit;

	private void Start() {
		// Level 2 lizards get 4 hit points, others 3; the totals passed to ConfigureLife match
		// these.
		if (Li.Lv == 2) {
			Life = 4;
		} else {
			Life = 3;
		}
	}

	void Update() {
		// Zero means idle; a hit sets 0.0001, which counts up to about 0.28 seconds, then resets.
		if (TimeHit < 0.28f && TimeHit != 0) {
			TimeHit += Time.deltaTime;
		} else {
			TimeHit = 0;
		}
		if (Life <= 0) {
			// Walk is set only on the first dead frame.
			if (!Li.Death) {
				Li.Walk = true;
			}
			Li.Death = true;
		}
	}

	private void OnTriggerStay2D(Collider2D other) {
    if (other.gameObject.tag == "IceBurst") {
      Li.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
      Li.Frozed = true;
    }

    if (other.gameObject.tag == "FireBall") {
      Li.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
      Li.GetComponent<AudioSource>().PlayOneShot(Li.SoundHit[Random.Range(3, 6)]);
      TimeHit = 0.0001f;
      other.GetComponent<FireBall>().DestroyEffect();
      Destroy(other.gameObject);
      Instantiate(Li.Burst, transform.position, transform.rotation);
      Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
      if (Li.Lv == 2) {
        GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,4, Li.gameObject);
      } else {
        GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,3, Li.gameObject);
      }
    }


    // Only player attacks wait for the cooldown, so a lingering attack hits once per window.
    if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0) {
      Li.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
      Li.GetComponent<AudioSource>().PlayOneShot(Li.SoundHit[Random.Range(0, 3)]);
      TimeHit = 0.0001f;
      Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
      if (Li.Lv == 2) {
        GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,4, Li.gameObject);
      } else {
        GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,3, Li.gameObject);
      }
    }
	}

}
