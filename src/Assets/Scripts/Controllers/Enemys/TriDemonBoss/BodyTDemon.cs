/*
 * Tracks hit points for one body part of a three-part boss, taking damage from FireBall and
 * PlayerAttack triggers. Each hit is mirrored into the shared LifeHolderTDemon total and the boss
 * UI bar. Once local Life reaches zero, Death is set on whichever part script is assigned. TimeHit
 * gates hits so a collider staying inside the trigger does not deal damage every frame.
 */
using UnityEngine;

public class BodyTDemon : MonoBehaviour
{
    public TriDemonFoice TDF;
    public TriDemonCetro TDC;
    public TriDemonCajado TDCA;
    public LifeHolderTDemon LHTD;
    public int Life;

    public bool ReciveHit;
    /// <summary>
    /// Zero means a hit can land; a hit sets it to .0001f, and Update advances it until .28 seconds
    /// pass.
    /// </summary>
    float TimeHit;

    LifeBoss LB;

    void Start()
    {
        Life = 7;
        LB = GameObject.Find("Canvas").GetComponent<ManagerUI>().LifeBoss.GetComponent<LifeBoss>();
        LHTD = GameObject.Find("LifeHolder").GetComponent<LifeHolderTDemon>();
    }

    // Update is called once per frame
    void Update()
    {
        // The nonzero check keeps an idle timer at zero, and reaching .28 falls to the else
        // branch, which reopens hits.
        if (TimeHit < .28f && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
            if (TDF)
            {
                TDF.TimeDamage = .0001f;
            }
            if (TDC)
            {
                TDC.TimeDamage = .0001f;
            }
            if (TDCA)
            {
                TDCA.TimeDamage = .0001f;
            }
        }
        else
        {
            TimeHit = 0;
        }



        if(TDF && Life <= 0 && !TDF.Death)
        {
            TDF.Death = true;
        }
        if (TDC && Life <= 0 && !TDC.Death)
        {
            TDC.Death = true;
        }
        if (TDCA && Life <= 0 && !TDCA.Death)
        {
            TDCA.Death = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == ("FireBall") && TimeHit == 0)
        {
            TimeHit = .0001f;
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);

            if (TDF)
            {
                Instantiate(TDF.Burst, transform.position, transform.rotation);
            }
            if (TDC)
            {
                Instantiate(TDC.Burst, transform.position, transform.rotation);
            }
            if (TDCA)
            {
                Instantiate(TDCA.Burst, transform.position, transform.rotation);
            }

            Life--;
            // Local Life ends this part at seven hits, while LHTD.Life feeds the shared boss bar.
            LHTD.Life -= 1;
            LB.ConfigureLife(LHTD.Life, LHTD.LifeMax);
        }
        if (other.gameObject.tag == ("PlayerAttack") && TimeHit == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            TimeHit = .0001f;
            
            Life--;
            LHTD.Life -= 1;
            LB.ConfigureLife(LHTD.Life, LHTD.LifeMax);
        }
    }

}
