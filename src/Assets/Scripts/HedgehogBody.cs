/*
 * Tracks the hit points of a Hedgehog body and reports its state back to the Hedgehog in He. Ice
 * bursts freeze it. Fireballs land on any contact, are consumed, and start the cooldown. Melee
 * attacks land only when the 0.5 second cooldown is idle. Every hit subtracts the player's Damage
 * and updates the BarEnemy life bar, and Update sets Death at zero Life.
 */
using System;
using UnityEngine;

public class HedgehogBody : MonoBehaviour
{
    public Hedgehog He;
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
            // TimeHit rises from 0.0001 by frame time and resets to 0 after passing 0.5, which
            // reopens melee hits.
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0;
        }

        if (Life <= 0)
        {
            He.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst")
        {
            He.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            He.Frozed = true;
        }

        if (other.gameObject.tag == "FireBall")
        {
            // Starting the cooldown here stops melee attacks from landing for the next half second
            // after a fireball.
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);

            Instantiate(He.Burst, transform.position, transform.rotation);
            He.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            He.GetComponent<AudioSource>().PlayOneShot(He.SoundHit[UnityEngine.Random.Range(3, 6)]);
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // The 2 passed here matches the starting Life set in Start.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, He.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
            He.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            He.GetComponent<AudioSource>().PlayOneShot(He.SoundHit[UnityEngine.Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            // Life can drop below zero if Damage exceeds what remains, and Update treats any value
            // at or below zero as death.
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, He.gameObject);
        }
    }
}
