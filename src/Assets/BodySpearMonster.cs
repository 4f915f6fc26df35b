/*
 * Keeps a spear monster's hit points on its body collider and drives the SpearMonster in SM. An
 * overlapping ice burst freezes SM for the player's freeze time on every stay call. A fire ball or
 * player attack, only while TimeHit is zero, plays a hit sound, subtracts the player's Damage from
 * two starting points, refreshes the enemy bar and starts a 0.28-second invulnerability window.
 * Update closes that window and sets SM.Death at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 618

public class BodySpearMonster : MonoBehaviour
{
    //Variaveis
    public SpearMonster SM;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    void Start()
    {
        // Two points, matching the maximum passed to ConfigureLife; with a player Damage of 1, the
        // monster falls on the second hit, which can land no sooner than 0.28 seconds after the
        // first.
        Life = 2;
    }

    void Update()
    {
        //Timer do hit
        if(TimeHit<0.28f&&TimeHit!=0)//Invulnerabilidade após levar um hit
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }

        //Morto
        if(Life<=0)
        {
            SM.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        //Gelo
        if(other.gameObject.tag=="IceBurst")//Efeito gelo
        {
            SM.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            SM.Frozed = true;
        }

        //Damage
        if (other.gameObject.tag == "FireBall" && TimeHit==0)
        {
        //Sfx
        SM.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(3,6)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,SM.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(SM.Burst, transform.position, transform.rotation);//Criar particula de explosão
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0)
        {
        //Sfx
        SM.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        SM.GetComponent<AudioSource>().PlayOneShot(SM.SoundHit[Random.Range(0,3)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,SM.gameObject);
        }

    }
}
