/*
 * Tracks a bat's hit points from trigger contacts. Ice bursts freeze it, fireballs and player
 * attacks subtract the player's damage, and life at or below zero marks the Bat dead. A shared
 * cooldown stops a lingering trigger from hitting every frame.
 */
using UnityEngine;

public class BatBody : MonoBehaviour
{

    public Bat B;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// Zero means the bat is ready to take a hit.
    /// </summary>
    float TimeHit;

    void Start()
    {
        Life = 2;
    }

    // Update is called once per frame
    void Update()
    {
        // A hit sets 0.0001, then the timer grows each frame until it passes 0.28 and resets, so
        // hits land about 0.28 seconds apart.
        if(TimeHit  < 0.28f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else{
            TimeHit = 0;
        }
        if (Life <= 0)
        {
            if (!B.Death)
            {
                B.Death = true;

            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "IceBurst")
        {
            B.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            B.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall" && TimeHit == 0)
        {
            
            B.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Integer Random.Range excludes its maximum, so fireball hits pick sounds 3 to 5 and
            // melee hits pick 0 to 2.
            B.GetComponent<AudioSource>().PlayOneShot(B.SoundHit[Random.Range(3, 6)]);
            TimeHit = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(B.Burst, this.transform.position, this.transform.rotation);
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            // The 2 passed here matches the starting life set in Start.
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, B.gameObject);
           
        }
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0)
        {
          
            B.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            B.GetComponent<AudioSource>().PlayOneShot(B.SoundHit[Random.Range(0, 3)]);
            TimeHit = 0.0001f;
            Life -= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life, 2, B.gameObject);
            

        }

    }



}
