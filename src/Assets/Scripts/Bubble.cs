/*
 * Runs a bubble that deactivates itself when first enabled; once active, after its random 1 to 2
 * second lifetime or on leaving a Water trigger, it returns to Center, stops, moves to the world
 * origin and deactivates with its timer reset.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

    float T;
    float TimeOver;
    public Transform Center;


    void Start() {
        TimeOver = Random.Range(1f, 2f);
        gameObject.SetActive(false);

    }

    void Update() {

        T += Time.deltaTime;

        if (T > TimeOver) {
            transform.parent = Center;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            transform.position = new Vector3(0f, 0f, 0f);
            gameObject.SetActive(false);
            T = 0f;
        }
    }


    void OnTriggerExit2D(Collider2D coll) {
        if (coll.gameObject.tag == "Water") {
            transform.parent = Center;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
            transform.position = new Vector3(0f, 0f, 0f);
            gameObject.SetActive(false);
            T = 0f;
        }


    }
}
