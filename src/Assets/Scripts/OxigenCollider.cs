/*
 * Sets player P's Oxigen to 1 on leaving a Water-tagged trigger.
 */
using UnityEngine;

public class OxigenCollider : MonoBehaviour
{
    public Player P;

    void OnTriggerExit2D (Collider2D collision) 
	{
        if (collision.gameObject.tag == "Water")
        {
            P.Oxigen = 1;
        }
	}
}
