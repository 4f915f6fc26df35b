/*
 * Sets the scythe demon's PlayerPresence while an object tagged Player stays in this trigger, and
 * clears it when he leaves.
 */
using UnityEngine;

public class TDemonFoiceSensor : MonoBehaviour
{
    public TriDemonFoice TDF;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            TDF.PlayerPresence = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            TDF.PlayerPresence = false;
        }
    }
}
