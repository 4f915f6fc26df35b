/*
 * Flags the parent Witcher as near ground while a Ground-tagged collider overlaps this trigger,
 * and clears the flag when one leaves.
 */
using UnityEngine;

public class WitcherSensorGround : MonoBehaviour
{
    private Witcher W;

    // Use this for initialization
    void Start()
    {
        // Expects a Witcher on the parent object; if there is none, W stays null and the trigger
        // callbacks throw.
        W = transform.parent.GetComponent<Witcher>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            W.NearGrond = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            W.NearGrond = false;
        }
    }
}
