/*
 * Tracks the witcher boss's hit points and reports them to the boss bar, which Start moves to
 * anchored position (0, -30). Each fire ball or player attack, while TimeHit is zero, removes one
 * point, marks W.TimeDamage and starts a 0.25-second invulnerability window. Update sets W.Death
 * at 10 or below, which takes ten hits from 20.
 */
using UnityEngine;
#pragma warning disable 618

public class BodyWitcher : MonoBehaviour
{  

   [HideInInspector]public LifeBoss LB;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    public Witcher W;

    void Start()
    {
        Life = 20;//Vida
        LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
    }

    void Update()
    {

        if(TimeHit<0.25f&&TimeHit!=0)//Invulnerabilidade após levar um hit
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit=0;
        }

        if(Life<=10)//Morrer
        {
            W.Death=true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)//Checar se bateu de volta na parede
    {
              if(other.gameObject.name.Contains("Walls") && W.RainShoot)
              {
                // Negating the x scale mirrors the witcher's facing; y and z are set to 1 rather
                // than kept.
                W.gameObject.transform.localScale = new Vector3(W.gameObject.transform.localScale.x * -1, 1, 1);
              }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit==0)//Dano Bola de fogo
        {
            W.TimeDamage=0.00001f;
            TimeHit = 0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag=="PlayerAttack" && TimeHit==0)//Dano Player
        {
            W.TimeDamage=0.00001f;

            TimeHit=0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
        }
    }
}
