/*
 * Tracks the hit points of an EvilMage body and reports its state back to the EvilMage in EM.
 * Trigger contacts drive it: ice bursts freeze the mage, and fireballs and melee attacks subtract
 * the player's Damage and refresh the BarEnemy life bar. Update runs the hit cooldown and flags
 * death once Life reaches zero.
 */
using UnityEngine;

public class EvilMageBody : MonoBehaviour
{
    public EvilMage EM;
    public int Life;
    public bool ReciveHit;
    private float TimeHit;

    // Start is called before the first frame update
    void Start()
    {
        Life = 2;
    }

    // Update is called once per frame
    void Update()
    {
        //colldown hit
        if (TimeHit < 0.5f && TimeHit != 0)
        {
            // TimeHit of 0 means ready. A hit sets it just above 0, and it then grows by frame
            // time until it passes 0.5 (about 30 frames at 60 fps), when the else branch resets it
            // to 0.
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            // Checking before setting Death means Walk is set only on the first frame Life is
            // found at or below zero.
            if(!EM.Death)
            {
                EM.Walk = true;
            }
            EM.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst")
        {
            EM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;            
            EM.Frozed = true;
        }

        if(other.gameObject.tag == "FireBall")
        {
            EM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            EM.GetComponent<AudioSource>().PlayOneShot(EM.SoundHit[UnityEngine.Random.Range(3, 6)]);

            // A fireball ignores the cooldown but still starts it, so a melee hit cannot land for
            // the next half second.
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);

            Instantiate(EM.Burst, transform.position, transform.rotation);
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // The 2 passed here matches the starting Life set in Start.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, EM.gameObject);
        }

        if(other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            EM.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            EM.GetComponent<AudioSource>().PlayOneShot(EM.SoundHit[UnityEngine.Random.Range(0, 3)]);

            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, EM.gameObject);
        }
    }
}
