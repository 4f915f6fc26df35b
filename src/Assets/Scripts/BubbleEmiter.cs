/*
 * Emits bubbles in bursts from a pool of preset transforms. A rising timer fires each bubble with
 * a random size, offset and upward speed, and after a burst a second timer pauses before the next
 * one. TimeEmission and TimePause each advance only while non-zero, so a tiny non-zero value
 * starts a timer and zero stops it. The two timers alternate.
 */
using UnityEngine;

public class BubbleEmiter : MonoBehaviour {

    float TimeStartEmission;
    float TimeEmission;
    float TimePause;
    float TimePauseEmission;

    int NBubbles;
    int MaxNbubles;
    int BubbleToStart;
    public Transform Center;

    public Transform[] Bubbles;

    int i;

    

    void Start() {

        TimeStartEmission = Random.Range(1f, 2f);
        TimePauseEmission = Random.Range(2f, 3f);

        i = 0;
        while (i<Bubbles.Length) {

            Bubbles[i].gameObject.SetActive(false);

            i=i+1;
        }

        i = 0;

        TimeEmission = 0.0001f;
    }

    void Update() {

        if (TimeEmission != 0f) {
            TimeEmission += Time.deltaTime;
            if (TimeEmission > TimeStartEmission) {
                Emite();
            }
        }

        if (TimePause != 0f) {
            TimePause += Time.deltaTime;

            if (TimePause > TimePauseEmission) {
                TimePause = 0f;
                TimeEmission = 0.1f;
            }
        }


    }

    void Emite() {
        if (NBubbles == 0) {
            // The integer overload excludes 4, giving 1 to 3. The count check runs after emitting,
            // so a burst holds MaxNbubles + 1 bubbles, e.g. 2 to 4.
            MaxNbubles = Random.Range(1, 4);
        }

        Bubbles[i].gameObject.SetActive(true);
        Bubbles[i].localPosition = new Vector3(Random.Range(-0.5f, 0.5f), 0f, 0f);
        Bubbles[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 50f * Time.fixedDeltaTime);
        int BubbleSize = Random.Range(0, 3);
        Bubbles[i].parent = null;
        Bubbles[i].GetComponent<Bubble>().Center = gameObject.transform.GetChild(0);

        if (BubbleSize == 0) {
            Bubbles[i].GetComponent<Animator>().Play("SmallBubble", 0, 0f);
        }

        if (BubbleSize == 1) {
            Bubbles[i].GetComponent<Animator>().Play("MediumBubble", 0, 0f);
        }


        if (BubbleSize == 2) {
            Bubbles[i].GetComponent<Animator>().Play("BigBubble", 0, 0f);
        }


        i = i + 1;





        if (NBubbles < MaxNbubles) {

            // Pulling the timer back 0.1 to 0.5 s below the threshold schedules the next bubble of
            // the burst that much later.
            TimeEmission -= Random.Range(0.1f, 0.5f);
            NBubbles = NBubbles + 1;
        }

        else {
            i = 0;
            NBubbles = 0;
            TimeEmission = 0f;
            TimePause = 0.0001f;
        }


    }



    public void Relocate() {



    }
}
