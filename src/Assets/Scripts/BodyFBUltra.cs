/*
 * Hurtbox of FinalBossUltra. Each fireball or sword hit takes the player's Damage from a 20-point
 * life and redraws the boss bar against 20. Life at or below zero sets the boss's Death. A
 * fireball also plays its effect, is destroyed and leaves the boss's Burst where it was.
 */
using UnityEngine;

public class BodyFBUltra : MonoBehaviour
{
    public FinalBossUltra FBU;
    public int Life;
    public bool ReciveHit;
    float TimeHit;
    public LifeBoss LB;
    // Start is called before the first frame update
    void Start()
    {
         Life = 20;
         LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();

    }

    // Update is called once per frame
    void Update()
    {
        // TimeHit is 0 when hits are allowed. A hit sets it nonzero, it counts up, and past 0.28
        // seconds it drops back to 0, so hits land about 0.28 seconds apart.
        if(TimeHit < 0.28f && TimeHit != 0){TimeHit += Time.deltaTime;}
        else{TimeHit = 0;}
        if((Life <= 0) && !FBU.Death)
        {FBU.Death = true;}
    }
    void OnTriggerStay2D(Collider2D other)
    {
        if((other.gameObject.tag == "FireBall")&& TimeHit == 0 && !FBU.Death)
        {
            TimeHit = 0.0001f;
            FBU.TimeDamage = 0.0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Instantiate(FBU.Burst,other.transform.position, other.transform.rotation);
            Life-= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life,20);
        }
        if((other.gameObject.tag == "PlayerAttack")&& TimeHit == 0 && !FBU.Death)
        {
            TimeHit = 0.0001f;
            FBU.TimeDamage = 0.0001f;
            Life-= GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().Damage;
            LB.ConfigureLife(Life,20);
        
        }
    }
}
