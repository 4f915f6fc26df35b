/*
 * A trigger on a rolling stone that carries the player standing on it.
 */
using UnityEngine;

public class SensorRollingStone : MonoBehaviour
{
    public Player P;
    RollingStone RS;
    // Start is called before the first frame update
    void Start()
    {
        RS = GetComponentInParent<RollingStone>();
        P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D (Collider2D other)
    {
        if (other.gameObject.tag=="Player")
        {
            // While the player is inside, it is told which stone it rides and is parented to this
            // sensor.
            P.RS=RS;
            other.gameObject.transform.parent=gameObject.transform;
            // The player's x speed becomes the stone's speed plus 10 in the roll direction, unless
            // TouchLeft or TouchRight is set for that side. Example: a stone at 5 pushes the
            // player to 15.
            if (RS.Velocity>0 && !P.TouchLeft   )
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x+10,other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            }
            if (RS.Velocity<0  && !P.TouchRight  )
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(RS.GetComponent<Rigidbody2D>().velocity.x-10,other.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }
}
