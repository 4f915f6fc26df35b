/*
 * Breaks the rock on a player attack with AttackID 1. A breaking sound plays on a separate object
 * that is removed after 1 s, and a burst is spawned. Destroit breaks the rock silently, with no
 * attack check.
 */
using UnityEngine;

public class BreakableRock : MonoBehaviour {

	public GameObject Burst;
Player P;

public BoxCollider2D[] CollidersToDisable;
public AudioClip[] BreakSounds;

public AudioSource ASource;

	void Start () {

	P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
	// An empty array is replaced with one holding a single null entry.
	if(CollidersToDisable.Length==0)
	CollidersToDisable = new BoxCollider2D[1];
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
	
	    // The collider check stops a second hit from breaking the rock again before the deferred
	    // Destroy runs.
	    if(coll.gameObject.tag == "PlayerAttack"&&P.AttackID==1&&GetComponent<BoxCollider2D>().enabled)
	    {

		GameObject AudioObj = new GameObject();
		AudioObj.transform.position = transform.position;
		AudioObj.AddComponent<AudioSource>().volume=PlayerPrefs.GetFloat("SFXVolume");
		// The index is 0 to 2, so BreakSounds needs at least three clips.
		AudioObj.GetComponent<AudioSource>().PlayOneShot(BreakSounds[Random.Range(0,3)]);
		GetComponent<BoxCollider2D>().enabled = false;
		
		Destroy(gameObject);
		Destroy(AudioObj,1f);
		Instantiate (Burst, transform.position, transform.rotation);
	    }
	}
		public void Destroit()
		{
		GetComponent<BoxCollider2D>().enabled=false;
		
		Destroy(gameObject);
		Instantiate (Burst, transform.position, transform.rotation);
		}
}
