/*
 * Spins a projectile's child at 400 degrees per second. On first touch with the player it stops in
 * place, pins the player to its own position every frame with Player.Talking set, and destroys
 * itself one second later; OnDestroy then releases the player.
 */
using UnityEngine;

public class ParalyzingBullet : MonoBehaviour
{
    bool PlayerCaptured;
    Transform Center;

    GameObject P;
    void Start()
    {
        Center = transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        Center.eulerAngles = new Vector3(0, 0, transform.GetChild(0).eulerAngles.z + 400 * Time.deltaTime);

        if (PlayerCaptured)
        {
            P.transform.position = transform.position;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == ("Player") && !PlayerCaptured)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;

            // Pushes the two flames one unit apart each. The PlayerCaptured flag keeps this block
            // from running twice.
            Center.Find("Flame").localPosition = new Vector3(Center.Find("Flame").localPosition.x + 1, 0, 0);
            Center.Find("FlameB").localPosition = new Vector3(Center.Find("FlameB").localPosition.x - 1, 0, 0);
           

            GetComponentInChildren<CircleCollider2D>().enabled = false;

            PlayerCaptured = true;

            Destroy(gameObject, 1);
            P = other.gameObject;
            P.GetComponent<Player>().Talking = true;
            transform.position = new Vector3(other.transform.position.x, other.transform.position.y, 0);
        }
    }
    private void OnDestroy()
    {
        // P is only set on capture, so an uncaught bullet skips this; otherwise the touch flags
        // and Talking are cleared and the player's velocity is zeroed.
        if (P)
        {
            if (P.GetComponent<Player>().TouchLeft == true)
            {
                P.GetComponent<Player>().TouchLeft = false;
            }
            if (P.GetComponent<Player>().TouchRight == true)
            {
                P.GetComponent<Player>().TouchRight = false;
            }
            P.GetComponent<Player>().Talking = false;
            P.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
    }

  
}
