/*
 * Tracks the hit points of a GreenSkull body and reports its state back to the GreenSkull in
 * Green. Ice bursts freeze it. Fireballs and melee attacks each subtract the player's Damage and
 * update the BarEnemy life bar. Both kinds of hit share one 0.28 second cooldown, and Update sets
 * Death once Life drops to zero or below.
 */
using System;
using UnityEngine;

public class GreenSkullBody : MonoBehaviour
{
    public GreenSkull Green;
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
        if (TimeHit < 0.28f && TimeHit != 0)
        {
            // A hit sets TimeHit just above 0. It then climbs by frame time and resets to 0 after
            // passing 0.28, which is about 17 frames at 60 fps.
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            Green.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst")
        {
            Green.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Green.Frozed = true;
        }

        // Fireballs here also wait for the cooldown, so one that touches during it stays alive
        // until a later stay call finds TimeHit at 0.
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            Green.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Integer Random.Range excludes its upper bound, so fireball hits use clips 3 to 5 and
            // melee hits use clips 0 to 2.
            Green.GetComponent<AudioSource>().PlayOneShot(Green.SoundHit[UnityEngine.Random.Range(3, 6)]);

            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);

            Instantiate(Green.Burst, transform.position, transform.rotation);
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Green.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            Green.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            Green.GetComponent<AudioSource>().PlayOneShot(Green.SoundHit[UnityEngine.Random.Range(0, 3)]);

            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // For example, with a Damage of 1, two hits separated by the cooldown take Life from 2
            // to 0.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, Green.gameObject);
        }
    }
}
