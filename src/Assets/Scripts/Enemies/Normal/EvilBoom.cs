/*
 * After half a second, disables the first child's hitbox, switches its Animator to Animation 1,
 * and destroys itself 0.16 seconds later.
 */
using UnityEngine;

public class EvilBoom : MonoBehaviour {

	float TimeToDestroy;
	float MaxTimeToDestroy;
	// Use this for initialization
	void Start () 
	{
	MaxTimeToDestroy=0.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
	   TimeToDestroy += Time.deltaTime;
	   // The enabled check makes this block run only once.
	   if(TimeToDestroy> MaxTimeToDestroy&&transform.GetChild(0).GetComponent<BoxCollider2D>().enabled)
	   {
	   transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
	   transform.GetChild(0).GetComponent<Animator>().SetInteger("Animation",1);
	   Destroy(gameObject,0.16f);
	   }
	}
}
