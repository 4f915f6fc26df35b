/*
 * Makes a spike object drop after the player touches its trigger. The first touch sets Fall. For
 * MaxTimeToFall seconds (0.5 if left at 0), the object shakes left and right, and its sprite shows
 * the white material for the first 0.1 s. After that it snaps back to its starting x, and a
 * gravity scale of 7 makes it fall.
 */
using UnityEngine;

public class FallSpikes : MonoBehaviour
{
    public bool Fall;
    float ShakeTime;
    float XOriginal;
    int i;
    public float TimeToFall;
    public float MaxTimeToFall;
    public GameObject Sprite;

    public Material WhiteMaterial, NormalMaterial;
    // Start is called before the first frame update
    void Start()
    {
        // A Sprite set in the inspector is kept; otherwise the child named Sprites is used.
        if (transform.Find("Sprites") && !Sprite)
        {
            Sprite = transform.Find("Sprites").gameObject;
        }
        NormalMaterial = Sprite.GetComponent<SpriteRenderer>().material;
        // ShakeTime starts at 0.125, halfway to the 0.25 flip point, so the first swing lasts half
        // as long as later ones.
        ShakeTime = 25f / 200f;
        i = 1;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        XOriginal = transform.position.x;
        if (MaxTimeToFall == 0)
            MaxTimeToFall = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (Fall)
        {
            if (TimeToFall < 0.1f)
                Sprite.GetComponent<SpriteRenderer>().material = WhiteMaterial;
            else
                Sprite.GetComponent<SpriteRenderer>().material = NormalMaterial;
            TimeToFall += Time.deltaTime;
            if (TimeToFall > MaxTimeToFall)
            {
                // Restoring XOriginal removes whatever offset the shake left before the drop
                // begins.
                transform.position = new Vector3(XOriginal, transform.position.y, transform.position.z);
                GetComponent<Rigidbody2D>().gravityScale = 7;
            }
            if (TimeToFall < MaxTimeToFall)
            {
                // ShakeTime grows by 10 per second, so the direction flips every 0.025 s. At 10
                // units per second, each swing moves about 0.25 units.
                ShakeTime += Time.deltaTime * 10;
                if (ShakeTime > 25f / 100f)
                {
                    i = i * -1;
                    ShakeTime = 0;
                }
                if (i == 1)
                {
                    transform.position = new Vector3(transform.position.x + Time.deltaTime * 10, transform.position.y, transform.position.z);
                }
                if (i == -1)
                {
                    transform.position = new Vector3(transform.position.x - Time.deltaTime * 10, transform.position.y, transform.position.z);
                }
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Only the first touch starts the fall. Once TimeToFall is counting, further contact
            // changes nothing.
            if (TimeToFall == 0)
            {
                Fall = true;
                print("q?");
            }
        }
    }
}
