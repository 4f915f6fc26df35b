/*
 * Keeps InGroundTrigger set while any trigger tagged Ground or on layer 12 overlaps this object.
 */
using UnityEngine;

public partial class GroundChecker : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Ground" || other.gameObject.layer == 12)
        {
            InGroundTrigger = true;
        }
    }

    /// <summary>
    /// Any qualifying exit clears the flag even if another overlap remains; the next stay event
    /// sets it again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground" || other.gameObject.layer == 12)
        {
            InGroundTrigger = false;
        }
    }
}
