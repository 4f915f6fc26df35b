/*
 * Picks up a key the first time an object named Player overlaps the trigger. It adds one to the
 * player's and the UI's key counts, shows the Keys panel, spawns a short burst and destroys
 * itself.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    public GameObject burst;
    bool Taken;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "Player" && !Taken)
        {
            // OnTriggerStay2D fires every physics step while overlapping, and Destroy only takes
            // effect later, so Taken stops a double count.
            Taken = true;
            other.GetComponent<Player>().KeysNumber++;

            GameObject GetBurst = Instantiate (burst, transform.position, transform.rotation);

            GameObject.Find("Canvas").GetComponent<ManagerUI>().Keys.SetActive(true);
            GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber++;

            GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysText.text = GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber.ToString();
            Destroy(GetBurst,0.25f);
            Destroy(gameObject);
        }
    }
}
