/*
 * Passes hits on the crow's body collider to the Crow in C. An ice burst freezes it for the time
 * read from the Player component, while a fireball or player attack kills it with a sound, burst
 * effect, loot and a delayed destroy. Death gates the one-time effects, since the stay callback
 * repeats every physics step while colliders overlap.
 */
using UnityEngine;

public class CrowBody : MonoBehaviour {

    public Crow C;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "IceBurst")
        {
            // The freeze duration is reread on each step the burst overlaps, and Crow resets its
            // own timer only when it thaws.
            C.MaxFrozedTime = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().MaxTimeFreezeMonster;
            C.Frozed = true;
        }
        if (other.gameObject.tag == "FireBall")
        {
            if (!C.Death)
            {
                // The sound lives on its own object so it keeps playing after the crow is
                // destroyed 0.25 s later.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(C.SoundDeath);
                Destroy(Sound, 2f);
                Instantiate(C.Burst, transform.position, transform.rotation);
                C.gameObject.GetComponent<LootSpawn>().Spawn();
                C.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            // The fireball is removed even when the crow is already dead.
            other.GetComponent<FireBall>().DestroyEffect();
            Destroy(other.gameObject);
            Destroy(C.gameObject, 0.25f);
            if (!C.Death)
            {
                C.Death = true;
            }
        }
        if (other.gameObject.tag == "PlayerAttack")
        {
            if (!C.Death)
            {
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(C.SoundDeath);
                Destroy(Sound, 2f);

                Instantiate(C.Burst, transform.position, transform.rotation);
                C.gameObject.GetComponent<LootSpawn>().Spawn();
                C.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            // Player attacks stop the crow in place and remove it faster than a fireball does.
            C.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            Destroy(C.gameObject, 0.1f);
            C.Death = true;
        }
    }
}
