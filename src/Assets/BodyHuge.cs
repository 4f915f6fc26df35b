/*
 * Counts a huge warrior's hit points on its body collider and reports them to the HugeWarrior in
 * Huge. Every branch in OnTriggerStay2D is blocked while Huge.Defense is true, so a guarding
 * warrior is neither frozen nor damaged. Each hit subtracts the player's Damage from four starting
 * points, refreshes the enemy bar with 4 as the maximum and starts a 0.28-second invulnerability
 * window in TimeHit. Update ends that window and sets Huge.Death at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 618

public class BodyHuge : MonoBehaviour
{
    public HugeWarrior Huge;
    public int Life;
    public bool ReciveHit;

    /// <summary>
    /// Zero means a hit can land; a positive value is the running invulnerability timer, which
    /// Update resets to zero once it reaches 0.28.
    /// </summary>
    private float TimeHit;


    void Start()
    {
        Life = 4;//Vida
        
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
            Huge.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag=="IceBurst" && !Huge.Defense)//Efeito gelo
        {
            Huge.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            Huge.Frozed = true;
        }


        // Fire-ball hits play a sound from SoundHit indices 3 to 5, because the integer
        // Random.Range excludes its upper bound of 6; melee hits below use indices 0 to 2.
        if (other.gameObject.tag == "FireBall" && !Huge.Defense && TimeHit==0)//Dano Bola de fogo
        {
        //Sfx
        Huge.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        Huge.GetComponent<AudioSource>().PlayOneShot(Huge.SoundHit[Random.Range(3,6)]);
            TimeHit = 0.0001f;
            Life = Life - GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,4,Huge.gameObject);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(Huge.Burst, transform.position, transform.rotation);//Criar particula de explosão
        }

        if (other.gameObject.tag=="PlayerAttack" && !Huge.Defense && TimeHit==0)//Dano Player
        {
        //Sfx
        Huge.GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");

        //Sfx
        Huge.GetComponent<AudioSource>().PlayOneShot(Huge.SoundHit[Random.Range(0,3)]);
            TimeHit=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().ConfigureLife(Life,4,Huge.gameObject);
        }

    }
}
