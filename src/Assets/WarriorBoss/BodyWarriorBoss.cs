using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618

public class BodyWarriorBoss : MonoBehaviour
{
    public WarriorBoss WB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    public LifeBoss LB;

    void Start()
    {
        Life = 20;//Vida
        LB=GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }

    void Update()
    {
        

        //Invulnerabilidade após levar um hit
        if(TimeHit<0.28f&&TimeHit!=0)//Invulnerabilidade após levar um hit
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }

        //Morto
        if(Life<=10 && !WB.Death)
        {
            WB.Death=true;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag=="IceBurst" && !WB.Death)//Efeito gelo
        {
            WB.MaxFrozedTime = 1;
            WB.Frozed = true;
        }

        if (other.gameObject.tag == "FireBall" && TimeHit==0 && !WB.Death)//Dano Bola de fogo
        {
        TimeHit=0.0001f;
        WB.TimeDamage=0.0001f;

        other.GetComponent<FireBall>().DestroyEffect();
        Destroy(other.gameObject);

        Instantiate(WB.Burst, other.transform.position, other.transform.rotation);//Criar particula de explosão

        Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
        


        //Barra de Vida
        LB.ConfigureLife(Life,20);
        
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0 && !WB.Death)//Dano Player
        {
            TimeHit=0.0001f;
            WB.TimeDamage=0.0001f;
            Life=Life-GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;//Tirar o dano
            //Barra de Vida
            LB.ConfigureLife(Life,20);
        }

    }
}
