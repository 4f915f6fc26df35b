/*
 * Counts hit points for the ultra giant beetle and drives both the GiantBeetleUltra in GBU and the
 * shared boss bar, which Start switches on. Each fire ball or player attack, while TimeHit is
 * zero, plays a sound, removes one point from ten, marks GBU.TimeDamage and refreshes the bar.
 * Melee hits also shake the main camera. Update sets GBU.Death once Life reaches zero, which takes
 * ten hits.
 */
using UnityEngine;
#pragma warning disable 618

public class BodyGiantBeetleUltra : MonoBehaviour
{

   [HideInInspector]public LifeBoss LB;
    public GiantBeetleUltra GBU;
    public int Life;
    public bool ReciveHit;
    float TimeHit;


    void Start()
    {
        Life = 10;//Vida
        LB=GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        LB.gameObject.SetActive(true);
    }

    void Update()
    {
        if(Life<=0)//Morrer
        {
            // TimeHit is exactly 0.0001 only in the frame right after a hit, so the death sound
            // plays for the killing hit. The timer is advanced here, and the block below advances
            // it again in that same frame.
            if(TimeHit==0.0001f)
            {
            //Sfx
            GBU.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

            GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[3]);

            TimeHit=TimeHit+Time.deltaTime;
            }


            GBU.Death=true;
        }

        if(TimeHit<0.25f&&TimeHit!=0)//Invulnerabilidade após levar um hit
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }
       
    }


    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit==0)//Dano Bola de fogo
        {
        //Sfx
        GBU.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[Random.Range(0,3)]);
            GBU.TimeDamage=0.00001f;

            TimeHit = 0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0)//Dano Player
        {

        //Sfx
        GBU.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        GBU.GetComponent<AudioSource>().PlayOneShot(GBU.SoundHit[Random.Range(0,3)]);

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera=true;
            GBU.TimeDamage=0.00001f;

            TimeHit=0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
        }
    }
}
