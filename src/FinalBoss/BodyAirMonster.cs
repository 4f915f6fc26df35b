/*
 * A hit box on a flying monster's body that passes damage and freezes on to its AirMonster. It
 * starts with 2 life. A fireball or player attack subtracts the player's Damage, plays a hit sound
 * and updates the enemy bar, then blocks further hits for about 0.28 s through TimeHit. Ice bursts
 * freeze the monster for the player's freeze time. Once life reaches 0, Update sets AM.Death every
 * frame.
 */
using UnityEngine;

public class BodyAirMonster : MonoBehaviour
{
    public AirMonster AM;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life=2;
    }

    // Update is called once per frame
    void Update()
    {
        // TimeHit is 0 when hits are allowed. A hit sets it just above 0 so it counts up, and once
        // it reaches 0.28 it falls back to 0.
        if (TimeHit<0.28f && TimeHit!=0)
        {
            TimeHit+=Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }
        if (Life<=0)
        {
            AM.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag=="IceBurst")
        {
            AM.MaxFrozedTime=GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            AM.Frozed=true;
        }
        if (other.gameObject.tag=="FireBall"&&TimeHit==0)
        {
            AM.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");
            // Fireballs pick sounds 3 to 5 and melee hits pick 0 to 2, because Random.Range with
            // ints excludes the upper bound.
            AM.GetComponent<AudioSource>().PlayOneShot(AM.SoundHit[Random.Range(3,6)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // The bar is configured with the current life against a maximum of 2, matching Start.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,AM.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(AM.Burst,transform.position,transform.rotation);
        }
        if (other.gameObject.tag=="PlayerAttack"&&TimeHit==0)
        {
            AM.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");
            AM.GetComponent<AudioSource>().PlayOneShot(AM.SoundHit[Random.Range(0,3)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,AM.gameObject);
        }
    }
}
