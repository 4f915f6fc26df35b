/*
 * Runs a health bar that sits on a monster's LifePoint child each frame, or far off-screen at
 * (1000,1000) with no monster. ConfigureLife sets that monster and scales the bar's width to
 * remaining life.
 */
using UnityEngine;

public class LifeEnemy : MonoBehaviour {

	public GameObject Bar;
	public GameObject Monster;
	public bool Following;

	private void Start() {
		gameObject.transform.position = new Vector3(1000,1000, 0);
	}

	void Update() {
		if (Monster) {
			gameObject.transform.position = Monster.transform.Find("LifePoint").transform.position;
		} else {
			gameObject.transform.position = new Vector3(1000, 1000, 0);
		}
	}

	public void ConfigureLife(int Life, int TotalLife, GameObject Mons) {
		Monster = Mons;
		Bar.transform.localScale = new Vector3(1, 1, 1);
		if (Life >= 0) {
			// For example, Life 2 of TotalLife 4 gives x scale 0.5.
			Bar.transform.localScale = new Vector3(1f/TotalLife*Life, 1, 1);
		} else {
			Bar.transform.localScale = new Vector3(0, 1, 1);
		}
	}
}
