using UnityEngine;

// Fica no ColliderHead do EvilSnake (como o BodyEvilGolen no EvilGolen): conta os hits na cabeca, mostra na barra do chefe e o mata sem vida.
public class BodyEvilSnake : MonoBehaviour
{
    public LifeBoss LB;
    public EvilSnake ES;
    public int Life;
    float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        ES = GetComponentInParent<EvilSnake>();
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeHit < 0.25f && TimeHit != 0)
        {
            TimeHit = TimeHit + Time.deltaTime;
        }
        else
        {
            TimeHit = 0f;
        }


        if (Life <= 0)
        {
            ES.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0f && !ES.Death)
        {
            ES.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10f);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0f && !ES.Death)
        {
            ES.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10f);
        }
    }
}
