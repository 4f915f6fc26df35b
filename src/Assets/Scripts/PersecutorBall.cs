/*
 * Homes in on the object tagged Player, turning gradually toward it and moving along its local up
 * axis, while dropping pooled tail objects behind as a trail. Tails are unparented, so OnDestroy
 * removes them explicitly. It self-destructs after TimeDoDestroy seconds, or at once when no
 * Player-tagged object exists.
 */
using UnityEngine;

public class PersecutorBall : MonoBehaviour {

    public GameObject P;
    public float Velo;
    float rot;
    Quaternion Rotacao;

    GameObject Sprites;

    public float TimeDoDestroy;


    public GameObject[] Tails;
    float TimeTail;
    int AtualTail;

    void Start() {

        P = GameObject.FindGameObjectWithTag("Player");

        if (TimeDoDestroy == 0f) {
            TimeDoDestroy = 5f;
        }

        Destroy(gameObject, TimeDoDestroy);


        Sprites = transform.Find("Ball").gameObject;

        for (int i = 0; i < Tails.Length; i++) {
            Tails[i].SetActive(true);
        }
    }

    void Update() {




        TimeTail += Time.deltaTime;
        // Past 0.2 s, the current tail is re-placed at the ball each frame. Past 0.3 s, the
        // previous tail hides and the index advances, cycling 0 to 8, so nine tails are expected.
        if (TimeTail > 0.2f) {
            Tails[AtualTail].GetComponent<Animator>().Play("PersecutorBallTail", 0, 0f);
            Tails[AtualTail].transform.position = transform.position;
            Tails[AtualTail].SetActive(true);
            Tails[AtualTail].transform.parent = null;
            if (TimeTail > 0.3f) {

                if (AtualTail > 0) {
                    Tails[AtualTail - 1].SetActive(false);
                }

                else {
                    Tails[8].SetActive(false);
                }

                AtualTail = AtualTail + 1;

                if (AtualTail > 8) {
                    AtualTail = 0;
                }

                TimeTail = 0f;
            }
        }


        Sprites.transform.eulerAngles = new Vector3(0f, 0f, Sprites.transform.eulerAngles.z + 500f * Time.deltaTime);

        if (P) {
            float AngleRad = Mathf.Atan2(P.transform.position.y - transform.position.y, P.transform.position.x - transform.position.x);
            float Angle = (180 / Mathf.PI) * AngleRad;
            // Atan2 measures 0° along +x, and subtracting 90° aligns local up with the target. A
            // target straight above gives 90 − 90 = 0.
            Rotacao = Quaternion.Euler(0, 0, Angle - 90f);


            // A factor of 2·deltaTime turns the ball part of the remaining angle each frame
            // instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, Rotacao, 2f * Time.deltaTime);
            transform.Translate(0f, Velo * Time.deltaTime, 0f);
        }
        if (!P) {
            if (GameObject.FindGameObjectWithTag("Player")) {
                P = GameObject.FindGameObjectWithTag("Player");
            }

            if (!GameObject.FindGameObjectWithTag("Player")) {
                Destroy(gameObject);
            }
        }
    }

    void OnDestroy() {
        for (int i = 0; i < Tails.Length; i++) {
            Destroy(Tails[i]);
        }
    }



}
