/*
 * Breaks when a PlayerAttack-tagged collider enters. It spawns a burst and one random coin, plays
 * a random destroy sound on a temporary object, then removes itself.
 */
using UnityEngine;

public class ObjectToDestroy : MonoBehaviour
{
    public AudioClip[] SoundDestroy;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "PlayerAttack")
        {

            Instantiate(Resources.Load("burst") as GameObject, transform.position, transform.rotation);

            // The loop runs once, so exactly one coin drops; with r from Random.value, r < 0.5
            // gives bronze, 0.5 to 0.85 gives silver and 0.85 or more gives gold, a 50/35/15
            // split.
            for (int i = 0; i<1; i++)
            { 
            float r;
            r = Random.value;

           

            if (r < 0.5f)
            {
                Instantiate(Resources.Load("BronzeCoin") as GameObject, transform.position, transform.rotation);
            }
            if (r >= 0.5f && r < 0.85f)
            {
                Instantiate(Resources.Load("SilverCoin") as GameObject, transform.position, transform.rotation);
            }
            if (r >= 0.85f)
            {
                Instantiate(Resources.Load("GoldCoin") as GameObject, transform.position, transform.rotation);
            }
            }

            // The sound lives on its own object so it keeps playing after this object is
            // destroyed; that object is removed after 2 seconds.
            GameObject AudioObj = new GameObject();
            AudioObj.transform.position = transform.position;
            AudioObj.AddComponent<AudioSource>();
            AudioObj.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
            AudioObj.GetComponent<AudioSource>().PlayOneShot(SoundDestroy[Random.Range(0, SoundDestroy.Length)]);

            Destroy(AudioObj, 2);

        

            Destroy(gameObject);
        }
    }
}
