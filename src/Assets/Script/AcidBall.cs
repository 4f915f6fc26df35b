/*
 * A projectile that launches itself when it spawns, keeps its trigger collider off for the first
 * 0.2 s, and destroys itself on hitting Ground or after 4 s. Start chooses the launch: straight
 * down when vertical is set, along x otherwise, with speed scaled by local scale so a negative
 * scale flips the direction. Objects whose name contains Witcher or FinalBoss replace that launch.
 * OnTriggerEnter2D spawns a fire or acid burst from Resources. On Ground it destroys the ball at
 * once; on Platform it only starts the TimePlatform countdown that Update finishes.
 */
using UnityEngine;

public class AcidBall : MonoBehaviour
{
    public bool NotSetVelocity;
    public bool vertical;
    /// <summary>
    /// Zero means no platform has been hit yet; a platform hit sets it to a tiny nonzero value so
    /// Update starts counting from there.
    /// </summary>
    float TimePlatform;
    public bool Fire;
    float TimeLife;
    // Start is called before the first frame update
    void Start()
    {
        // The collider stays off until TimeLife reaches 0.2 s, so the ball cannot trigger at its
        // spawn point.
        GetComponent<BoxCollider2D>().enabled = false;
        if (!NotSetVelocity)
        {
            if (vertical)
            {
                // Example: a localScale.y of -1 gives a velocity of (0, 10), so the ball moves up
                // instead of down.
                GetComponent<Rigidbody2D>().velocity=new Vector2(0,-10*gameObject.transform.localScale.y);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity=new Vector2(10*gameObject.transform.localScale.x,0);
            }
            if (gameObject.name.Contains("Witcher"))
            {
                GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
                GetComponent<Rigidbody2D>().AddForce(transform.right*-500);
            }
            if (gameObject.name.Contains("FinalBoss"))
            {
                GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
                GetComponent<Rigidbody2D>().velocity=new Vector2(20*gameObject.transform.localScale.x,0);
            }
        }
        Destroy(gameObject,4);
    }

    // Update is called once per frame
    void Update()
    {
        TimeLife += Time.deltaTime;
        if (TimeLife>=0.2f)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
        if (TimePlatform!=0)
        {
            TimePlatform+=Time.deltaTime;
            // More than 0.035 s after the platform hit, destruction is scheduled another 0.035 s
            // later. Resetting to 0 stops this block from running again.
            if (TimePlatform>0.035f)
            {
                Destroy(gameObject,0.035f);
                TimePlatform=0;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag=="Ground")
        {
            if (Fire)
            {
                Instantiate(Resources.Load("BurstEnemyFire") as GameObject,transform.position,new Quaternion(0,0,Random.value*180,Random.value*180)); 
            }
            else
            {
                Instantiate(Resources.Load("BurstAcidBall") as GameObject,transform.position,new Quaternion(0,0,Random.value*180,Random.value*180)); 
            }
            Destroy(gameObject);
        }
        if (other.gameObject.tag=="Platform")
        {
            if (Fire)
            {
                Instantiate(Resources.Load("BurstEnemyFire") as GameObject,transform.position,new Quaternion(0,0,Random.value*180,Random.value*180)); 
            }
            else
            {
                Instantiate(Resources.Load("BurstAcidBall") as GameObject,transform.position,new Quaternion(0,0,Random.value*180,Random.value*180)); 
            }
            TimePlatform=0.0001f;
        }
    }
}
