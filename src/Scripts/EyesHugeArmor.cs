/*
 * Handles arrows hitting this object, which has ten hit points. Each hit removes one point,
 * updates the LifeBoss bar, sets HA.TimeDamage and shakes the camera. HA.Death is set once Life
 * reaches zero.
 */
using UnityEngine;

public class EyesHugeArmor : MonoBehaviour
{
    public LifeBoss LB;
    public HugeArmor HA;
    public float TimeHit;
    public int Life;
    // Start is called before the first frame update
    void Start()
    {
        Life = 10;
        if (!LB)
        {
            LB = GameObject.Find("Canvas/LifeBoss").GetComponent<LifeBoss>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // TimeHit is a one-second cooldown: a hit sets it just above zero, it counts up to 1 and
        // then resets to 0, which lets the next arrow count.
        if (TimeHit < 1 && TimeHit != 0)
        {
            TimeHit += Time.deltaTime;
        }
        else
        {
            TimeHit = 0f;
        }
        if (Life <= 0)
        {
            HA.Death = true;

        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {

        if ((other.gameObject.name.Contains("Arrow")) && TimeHit == 0)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
            HA.TimeDamage = 0.00001f;
            TimeHit = 0.0001f;
            Life -= 1;
            LB.ConfigureLife(Life, 10);
            Destroy(other.gameObject);
        }
    }

}
