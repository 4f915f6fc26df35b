/*
 * Starts saws in pairs from both ends of S toward the middle after each delay while EnableSaw is
 * set. Otherwise it stops the waypoint saws that are still moving. StopSaws counts each stopping
 * round and sets AllDisable when the round is complete, which ends the scan until InitiateSaws
 * clears it.
 */
using UnityEngine;

public class HASawManager : MonoBehaviour {
    public Saw[] S;
    public int i;
    public bool EnableSaw;
    public int NDisable, MaxNDisable;
    public bool AllDisable;
    public float MaxTimeDelay,TimeDelay;
    // Start is called before the first frame update
    void Start()
    {
        int k = S.Length;
        for (int t = 0; t <k; t++)
        {
            if (S[t].IsOnWayPoint)
            {
                StopSaws(S[t]);
                
                
            }
        }
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void InitiateSaws(Saw Sa)
    {
        Sa.DontMove = false;
        Sa.gameObject.GetComponent<CircleCollider2D>().enabled = true;

        AllDisable = false;
    }
    public void StopSaws(Saw Sa)
    {

        // A round begins when NDisable is 0. MaxNDisable is set to the number of saws moving at
        // that moment, counting Sa. Reaching that number sets AllDisable and resets both counters.
        if (NDisable == 0)
        {
            for (int t = 0; t < S.Length; t++)
            {
                if (S[t].DontMove == false) { MaxNDisable++; }
            }
        }
        Sa.DontMove = true;
        Sa.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        NDisable++;
        if(NDisable >= MaxNDisable)
        {
            AllDisable = true;
            MaxNDisable = 0;
            NDisable = 0;
        }

    }

    void FixedUpdate()
    {

        if (EnableSaw)
        {
            // Time.deltaTime gives the fixed step inside FixedUpdate. i wraps at (Length + 1) / 2:
            // with 5 saws the pairs are (0,4), then (1,3), then (2,2).
            TimeDelay += Time.deltaTime;
            if (TimeDelay > MaxTimeDelay)
            {
                InitiateSaws(S[i]);
                InitiateSaws(S[S.Length - i - 1]);
                i++;
                TimeDelay = 0;
                if (i == ((S.Length + 1) / 2))
                {

                    i = 0;

                }
            }
        }
        if (!EnableSaw)
        {

            if (!AllDisable)
            {
                int k = S.Length;
                for (int t = 0; t < k; t++)
                {
                    if (S[t].IsOnWayPoint)
                    {
                        if (!S[t].DontMove)
                        {

                            StopSaws(S[t]);

                        }

                    }
                }
            }
        }
    
}
}
