/*
 * Tracks hit points for one body part of the boss. It takes one point per accepted hit from a
 * FireBall or PlayerAttack collider, sends the new value to the boss health bar, and sets the
 * parent EvilGolen's Death flag once Life reaches 0.
 */
using UnityEngine;

public class BodyEvilGolen : MonoBehaviour
{
    public LifeBoss LB;
    public EvilGolen EG;
    public int Life;

    public bool ReciveHit;
    float TimeHit;
    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        EG = GetComponentInParent<EvilGolen>();
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
    }

    // Update is called once per frame
    void Update()
    {
        // TimeHit is a hit cooldown. It is 0 when a hit can land; a hit sets it to 0.0001, it then
        // grows each frame until it passes 0.25 s and drops back to 0.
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
            EG.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall" && TimeHit == 0f)
        {
            EG.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life =  Life - 1;
            LB.ConfigureLife(Life, 10f);
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
        }

        // A FireBall hit sets TimeHit first, so a PlayerAttack in the same call is skipped and one
        // call never costs more than one point.
        if (other.gameObject.tag == "PlayerAttack" && TimeHit == 0f)
        {
            EG.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life = Life - 1;
            LB.ConfigureLife(Life, 10f);
        }
    }
}
