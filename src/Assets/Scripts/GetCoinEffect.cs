/*
 * Plays one random clip from Sound at the saved SFX volume, hides the sprite after 0.26 seconds,
 * and destroys the object after 0.9 seconds.
 */
using UnityEngine;

public class GetCoinEffect : MonoBehaviour {

    public AudioClip[] Sound;
    float Tempo;


    void Start() {

        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        GetComponent<AudioSource>().PlayOneShot(Sound[Random.Range(0, Sound.Length)]);

        Destroy(gameObject, 0.9f);
    }

    void FixedUpdate() {
        Tempo += Time.deltaTime;
        if (Tempo > 0.26f) {
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
