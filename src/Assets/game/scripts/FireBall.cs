/*
 * Launches a fireball horizontally at 20 units per second in the direction the player's first
 * child faces. It is removed after 3 seconds, or on touching Ground, where DestroyEffect leaves a
 * mirrored impact that lasts 0.3 seconds.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    public GameObject Impact;
    [HideInInspector]
    public int Velocity;
    public AudioClip[] ImpactSound;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,3.0f);
        Velocity = 20;

        // A positive x scale on that child means facing right.
        if (GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).localScale.x > 0)
        {
            
            
            GetComponent<Rigidbody2D>().velocity = new Vector2(Velocity,0);
            gameObject.transform.localScale = new Vector2(1, 1);
        }
        else
        {
            
            gameObject.transform.localScale = new Vector2(-1, 1);
            GetComponent<Rigidbody2D>().velocity = new Vector2(-Velocity,0);
        }

        Destroy(gameObject, 3.0f);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            DestroyEffect();
            Destroy(gameObject);
        }
    }

    public void DestroyEffect()
    {
        GameObject Effect;
        Effect = Instantiate(Impact, this.transform.position, transform.rotation);
        Effect.transform.localScale = gameObject.transform.localScale;
        if (GetComponent<SpriteRenderer>().isVisible)
        {
            Effect.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            // Sound plays only when the fireball is on screen. Random.Range with ints excludes 3,
            // so ImpactSound needs at least three clips.
            Effect.GetComponent<AudioSource>().PlayOneShot(ImpactSound[Random.Range(0, 3)]);
        }
        Destroy(Effect, 0.3f);
    }
}
