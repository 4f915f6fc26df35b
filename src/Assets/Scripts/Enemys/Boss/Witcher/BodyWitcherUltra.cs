/*
 * Takes hits for a WitcherUltra boss. Each fireball or player attack, at most once per cooldown,
 * lowers Life, redraws the LifeBoss bar and starts WU's damage flash. Life at or below zero sets
 * WU.Death.
 */
using UnityEngine;

public class BodyWitcherUltra : MonoBehaviour
{
    [HideInInspector] public LifeBoss LB;
    public WitcherUltra WU;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        LB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-30);
    }

    // Update is called once per frame
    void Update()
    {
        // Cooldown: a hit sets TimeHit to 0.0001, this counts it up to 2 s, then resets it to 0 so
        // the next hit is accepted.
        if(TimeHit<2 && TimeHit!=0){
            TimeHit+=Time.deltaTime;
        }else{
            TimeHit=0;
        }

        if(Life<=0){
            WU.Death = true;
        }
    }
    
    void OnTriggerStay2D(Collider2D other){
        // Fireballs also trigger their destroy effect and are removed, so one fireball can only
        // hit once.
        if(other.gameObject.tag == "FireBall" && TimeHit==0){
            WU.TimeDamage=0.00001f;
            TimeHit = 0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        if(other.gameObject.tag=="PlayerAttack" && TimeHit==0){
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            WU.TimeDamage=0.00001f;
            TimeHit = 0.0001f;
            Life-=1;
            LB.ConfigureLife(Life,20);
        }
    }
}
