/*
 * Fires a projectile sideways and, on hitting a layer-8 object that is not another arrow, freezes
 * it into a platform by switching its colliders and retagging it. A player parented to it is
 * released when it is destroyed.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public Collider2D ColliderGround;
    public Collider2D ColliderAttack;
    public Collider2D ColliderSensor;


	void Start () {
        // A scale x of -1 gives a velocity of (-50, 0). The arrow is destroyed after 4 seconds
        // even after it has stuck.
        GetComponent<Rigidbody2D>().velocity = new Vector2(50 * transform.localScale.x, 0);

        Destroy(this.gameObject, 4f);
    }
	
    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "EnemyTag" && ColliderAttack.enabled) {
            Destroy(gameObject, 0.1f);
        }

        if (coll.gameObject.layer == 8 && !coll.gameObject.name.Contains("Arrow")) {

            ColliderSensor.enabled = true;
            ColliderAttack.enabled = false;
            ColliderGround.enabled = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

            gameObject.tag = "Platform";
            gameObject.layer = 15;

        }

    }

    void OnDestroy() {
        if (gameObject.transform.Find("Player")) {
            gameObject.transform.Find("Player").GetComponent<Player>().InPlatform = false;
            gameObject.transform.Find("Player").parent = null;
        }
    }
}
