/*
 * Blinks the Sprites object on and off about every 0.1 seconds, then spawns Boom at its own
 * position and destroys itself.
 */
using UnityEngine;

public class EnemyLightning : MonoBehaviour {

	public GameObject Sprites;
	float TimeBlink;
	float FrequenceBlink;
	int BlinkLimit;
	public GameObject Boom;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

	if(TimeBlink==0)
	{
	FrequenceBlink=0.1f;
	}
	
	TimeBlink+=Time.deltaTime;
	if(TimeBlink>FrequenceBlink)
	{
	BlinkLimit++;
	TimeBlink=0;
	if(Sprites.activeSelf)
	{
	Sprites.SetActive(false);
	}
	else
	{
	Sprites.SetActive(true);
	}
	}
	// The eleventh toggle passes the limit, so the blast comes a little over 1.1 seconds after
	// spawn.
	if(BlinkLimit>10)
	{
	Instantiate (Boom, transform.position, transform.rotation);
	Destroy(gameObject);
	}
	}
}
