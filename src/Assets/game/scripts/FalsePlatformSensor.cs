/*
 * Changes an object's layer while the player stays in this sensor's trigger and sets it back to
 * layer 8 when the player leaves. In arrow mode the object is the parent arrow; otherwise it is a
 * FalsePlataform, taken from the inspector or found under the Scenery object.
 */
using UnityEngine;

public class FalsePlatformSensor : MonoBehaviour
{
    public bool IsArrow;
    public FalsePlataform FP;
    public Player P;
    public GameObject Arrow;
    private Arrow A;

    // Start is called before the first frame update
    void Start()
    {

        if (IsArrow)
        {
            // Arrow mode relies on the sensor being a child of an object with an Arrow component.
            Arrow = transform.parent.gameObject;
            A = Arrow.GetComponent<Arrow>();
        }
        else
        {
            if (!FP)
            {
                FP = GameObject.FindGameObjectWithTag("Scenery").GetComponentInChildren<FalsePlataform>();
            }
            P = GameObject.Find("Player").GetComponentInChildren<Player>();
        }

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {

            if (IsArrow)
            {
                A.gameObject.layer = 14;
            }
            else
            {
                // The false platform moves to layer 14 only if it carries a polygon or box
                // collider; without one it is set to layer 8.
                if (FP.gameObject.GetComponent<PolygonCollider2D>() || FP.gameObject.GetComponent<BoxCollider2D>())
                {

                    FP.gameObject.layer = 14;
                }
                else
                {
                    FP.gameObject.layer = 8;

                }
            }

        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (IsArrow)
            {
                A.gameObject.layer = 8;
            }
            else
            {
                
                // On exit the layer goes back to 8 whatever collider the platform has.
                FP.gameObject.layer = 8;


            }
            
        }
    }

    
}
