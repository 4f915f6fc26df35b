using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618

public class BlueOrcBody : MonoBehaviour
{
    public BlueOrc BO;
    public int Life;
    public bool ReciveHit;
    float TimeHit;

    void Start()
    {
        Life = 2;
    }

    void Update()
    {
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
            if(!BO.Death)//Para caso de o Death estar false
            {
                BO.Walk=true;
            }
            BO.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag=="IceBurst")//Congelar
        {
            BO.MaxFrozedTime= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            BO.Frozed = true;
        }

        if (other.gameObject.tag == "FireBall")//Dano Bola de fogo
        {
            BO.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");
            BO.GetComponent<AudioSource>().PlayOneShot(BO.SoundHit[Random.Range(3,6)]);

            TimeHit=0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);

            Instantiate(BO.Burst, transform.position, transform.rotation);//Criar particula de explosão
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,BO.gameObject);
        }


        if (other.gameObject.tag=="PlayerAttack")//Dano Player
        {
            if(TimeHit==0)//Caso ele tenha tomado dano, não levará dano por um tempo.
            {
            //Sfx
            BO.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

            //Sfx
            BO.GetComponent<AudioSource>().PlayOneShot(BO.SoundHit[Random.Range(0,3)]);

            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano

            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,2,BO.gameObject);
            }
        }
    }
}
