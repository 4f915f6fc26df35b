/*
 * Keeps Near true while the player touches this platform through either its trigger or its solid
 * collider. At Start it caches the player and the scenery's FalsePlatform/Collision object.
 */
using UnityEngine;

public class FalsePlataform : MonoBehaviour
{

    private GameObject Player;

    public GameObject LayerCollision;
    [HideInInspector]
    public float TempoDisable;

    public bool Near;
    public bool SwipeDown;

    // Start is called before the first frame update
    void Start()
    {

        Player = GameObject.Find("Player");
       

        // Needs a Scenery-tagged object with that child path; without it, Start throws.
        LayerCollision = GameObject.FindGameObjectWithTag("Scenery").transform.Find("FalsePlatform/Collision").gameObject;


    }

    // Update is called once per frame
    void Update()
    {
    }


    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Near = true;
        }
    }

    /// <summary>
    /// Leaving either the trigger or the collider clears Near, even while the other contact
    /// remains.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Near = false;
        }
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Near = true;
        }
    }

    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Near = false;
        }
    }
    
}
