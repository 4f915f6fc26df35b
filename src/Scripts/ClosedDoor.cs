/*
 * Opens a locked door the first time the player, matched by object name, stands in its trigger
 * holding at least one key. It swaps in the open sprite, disables the box collider, and takes one
 * key from both the Player and the ManagerUI counter. The key text is rewritten from ManagerUI's
 * count, and the key display hides at zero.
 */
using UnityEngine;
using TMPro;

public class ClosedDoor : MonoBehaviour
{
    /// <summary>
    /// Stops a second key from being spent while the player stays in the trigger.
    /// </summary>
    bool Closed;
    public Sprite OpenedDoor;
    // Start is called before the first frame update
    void Start()
    {
        Closed = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OpenDoor()
    {
        GetComponent<SpriteRenderer>().sprite = OpenedDoor;
        GetComponent<BoxCollider2D>().enabled = false;
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            if (other.GetComponent<Player>().KeysNumber > 0 && Closed == true)
            {
                Closed = false;
                OpenDoor();
                other.GetComponent<Player>().KeysNumber--;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber--;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysText.GetComponent<TMP_Text>().text = GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber.ToString();
                if (GameObject.Find("Canvas").GetComponent<ManagerUI>().KeysNumber == 0)
                {
                    GameObject.Find("Canvas").GetComponent<ManagerUI>().Keys.SetActive(false);
                }
            }
        }
    }
}
