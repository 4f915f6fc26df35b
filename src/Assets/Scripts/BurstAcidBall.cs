/*
 * Plays an explosion sound once, at the SFXVolume preference, on the first physics step where its
 * sprite is visible to a camera. It removes the object 0.26 seconds after it starts.
 */
using UnityEngine;

public class BurstAcidBall : MonoBehaviour {


    public AudioClip SoundExplosion;
    public AudioSource ASource;
    bool Played ;

    void Start() {

        

        Destroy(gameObject,0.26f);
	}

    private void FixedUpdate() {
        if (GetComponent<SpriteRenderer>().isVisible && !Played) {
            Played = true;
            ASource.enabled = true;
            print("a vaiii " +PlayerPrefs.GetFloat("SFXVolume")+"  "+
                ASource.clip.name+ "Sprite "
                + GetComponent<SpriteRenderer>().isVisible);
            
                ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                ASource.PlayOneShot(SoundExplosion);

            
        }
    }





}
