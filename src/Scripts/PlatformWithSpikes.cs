/*
 * A platform that waits FrequenceTurn seconds, spins about Z at 600 degrees per second from 0 to
 * 180, waits again, then spins from 180 back to 0. i records which half-turn comes next.
 */
using UnityEngine;

public class PlatformWithSpikes : MonoBehaviour
{
    public float FrequenceTurn;
    public float TimeToTurn;
    int i;

    // Start is called before the first frame update
    void Start()
    {
        // A zero counts as unset and gives a 2 second wait.
        if(FrequenceTurn == 0)
        {
            FrequenceTurn = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        TimeToTurn = TimeToTurn + Time.deltaTime;
        if (TimeToTurn > FrequenceTurn)
        {
            if (i == 0)
            {


                if (gameObject.transform.eulerAngles.z < 177)
                {
                    gameObject.transform.eulerAngles = new Vector3(0, 0, gameObject.transform.eulerAngles.z + 600 * Time.deltaTime);
                }
                else
                {
                    // Snapping to 180 removes the last frame's overshoot. Resetting the timer
                    // starts the next wait, so the i == 1 block below does nothing this frame.
                    gameObject.transform.eulerAngles = new Vector3(0, 0, 180);
                    i++;
                    TimeToTurn = 0;
                }
            }
            if (i == 1)
            {
                if (TimeToTurn > FrequenceTurn)
                {
                    // The test looks at the next angle so that z never wraps past 360. For
                    // example, at 355 with a 9.6 degree step, it snaps to 0 instead.
                    if (gameObject.transform.eulerAngles.z + 600 * Time.deltaTime < 359)
                    {
                        gameObject.transform.eulerAngles = new Vector3(0, 0, gameObject.transform.eulerAngles.z + 600 * Time.deltaTime);
                    }
                    else
                    {
                        gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                        i = 0;
                        TimeToTurn = 0;

                    }
                }
            }
        }
    }
}
