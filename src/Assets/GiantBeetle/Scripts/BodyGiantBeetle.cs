/*
 * Counts a giant beetle boss's hit points and drives both the GiantBeetle in GB and the shared
 * boss bar, reached under Canvas through ManagerUI. Each fire ball or player attack, only while
 * TimeHit is zero, plays a sound, removes one point, marks GB.TimeDamage and refreshes the bar.
 * Melee hits also shake the main camera. Update sets GB.Death once Life falls to 10, so ten hits
 * end the fight from 20.
 */
using UnityEngine;
#pragma warning disable 618

public class BodyGiantBeetle : MonoBehaviour
{
   
    [HideInInspector]public LifeBoss LB;
    public GiantBeetle GB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;


    void Start()
    {
        Life = 20;//Vida
        LB=GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        
    }

    void Update()
    {
        if(Life<=10)//Morrer
        {
            // The trigger leaves TimeHit at exactly 0.0001, and this check runs before the timer
            // below grows it, so the sound plays only in the frame right after a hit.
            if(TimeHit==0.0001f)
            {
            //Sfx
            GB.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

            GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[3]);
                
            }
            GB.Death=true;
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
        GB.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[Random.Range(0,3)]);

        
            GB.TimeDamage=0.00001f;
            TimeHit = 0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0)//Dano Player
        {
        //Sfx
        GB.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        GB.GetComponent<AudioSource>().PlayOneShot(GB.SoundHit[Random.Range(0,3)]);

            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera=true;

            GB.TimeDamage=0.00001f;

            TimeHit=0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
        }
    }
}
