/*
 * Tracks a boar's hit points on its body collider and hands the results to the Boar in Bo. While
 * an ice burst overlaps, Bo stays frozen for the player's freeze time. A fire ball or player
 * attack plays a hit sound, subtracts the player's Damage, refreshes the enemy bar and opens a
 * short invulnerability window in TimeHit. Update runs that window and sets Bo.Death once Life is
 * zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 618

public class BoarBody : MonoBehaviour
{
    //Variaveis
    public Boar Bo;
    public int Life;
    public bool ReciveHit;
    /// <summary>
    /// Zero means the boar can take a hit; any other value means a window is running and both
    /// damage branches are skipped.
    /// </summary>
    float TimeHit;

    void Start()
    {
        Life = 2;
    }

    void Update()
    {
        // From 0.0001 the timer grows by frame time until it reaches 0.28 and is reset to zero, so
        // at 60 frames per second a window lasts about 17 frames.
        if(TimeHit<0.28f&&TimeHit!=0)//Invulnerabilidade após levar um hit
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }

        if(Life<=0)
        {
            Bo.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // This branch has no TimeHit check, so every stay call refreshes the freeze.
        if(other.gameObject.tag=="IceBurst")//Efeito gelo
        {
            Bo.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;//Tempo Máximo de congelada
            Bo.Frozed = true;
        }

        if (other.gameObject.tag == "FireBall" && TimeHit==0)//Dano Bola de fogo
        {
         //Sfx
        Bo.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        Bo.GetComponent<AudioSource>().PlayOneShot(Bo.SoundHit[Random.Range(0,3)]);

            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,Bo.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(Bo.Burst, transform.position, transform.rotation);//Criar particula de explosão
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0)//Dano Player
        {
        //Sfx
        Bo.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        Bo.GetComponent<AudioSource>().PlayOneShot(Bo.SoundHit[Random.Range(0,3)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,Bo.gameObject);
        }

    }
}
