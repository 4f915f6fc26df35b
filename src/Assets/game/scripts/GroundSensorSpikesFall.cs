/*
 * Stops a falling spikes object once its ground sensor meets an object tagged Ground.
 */
using UnityEngine;

public class GroundSensorSpikesFall : MonoBehaviour
{

    public FallSpikes FS;

    // Start is called before the first frame update
    void Start()
    {

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // Each enter and each stay step raises FS by 0.15 units, so it climbs out of the
            // overlap. Three overlapping steps lift it by 0.45.
            FS.transform.position = new Vector3(FS.transform.position.x, FS.transform.position.y + 0.15f, FS.transform.position.z);
        }

        // The stop runs only while FS is enabled. It freezes the body, ends the fall, hides the
        // Spikes child and disables FS, so later calls only nudge the position.
        if (other.gameObject.tag == "Ground" && FS.enabled)
        {
            print("ué porra");
            FS.GetComponent<Rigidbody2D>().isKinematic = true;
            FS.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            FS.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
            FS.Fall = false;
            FS.transform.Find("Spikes").gameObject.SetActive(false);
            FS.enabled = false;

        }
    }
    /// <summary>
    /// Same logic as enter, run on each physics step while the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "Ground")
        {
            FS.transform.position = new Vector3(FS.transform.position.x, FS.transform.position.y + 0.15f, FS.transform.position.z);
        }

        if (other.gameObject.tag == "Ground" && FS.enabled)
        {

            print("ué porra");
            FS.GetComponent<Rigidbody2D>().isKinematic = true;
            FS.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            FS.GetComponent<Rigidbody2D>().gravityScale = 0.0f;
            FS.Fall = false;
            FS.transform.Find("Spikes").gameObject.SetActive(false);
            FS.enabled = false;

        }
       
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
           // Once the sensor leaves the ground, this component disables itself.
           transform.GetComponent<GroundSensorSpikesFall>().enabled = false;
        }
       
    }
}
