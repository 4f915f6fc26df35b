/*
 * When a monster is destroyed, credits the kill to the player's kill counter: the count goes up,
 * the kill timer resets, and the flame is reconfigured from the new count.
 */
using UnityEngine;

public class MonsterKillCounter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnDestroy () {
	// Does nothing if there is no player or the player has no counter.
	if(GameObject.FindGameObjectWithTag("Player") && GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter)
	{
	GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.KilledMonsters++;
	GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.TimeToKill=0f;
	GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.ConfigureFlame(GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().KCounter.KilledMonsters);
	}
	}
}
