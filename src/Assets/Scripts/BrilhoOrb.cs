/*
 * After more than 0.13 seconds, if Orb is set, snaps this object back to Orb's center and
 * deactivates it.
 */
using UnityEngine;

public class BrilhoOrb : MonoBehaviour {

    float Tempo;
    public GameObject Orb;

    void Start() {

    }
    void Update() {

        Tempo += Time.deltaTime;

        if (Tempo > 0.13f && Orb) {
            Tempo = 0f;
            transform.parent = Orb.transform;
            transform.localPosition = new Vector3(0f, 0f, 0f);
            gameObject.SetActive(false);
        }
    }
}
