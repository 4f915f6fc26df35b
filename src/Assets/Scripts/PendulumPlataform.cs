/*
 * Rotates a pendulum centre, its first child, about z and keeps the attached platforms at zero
 * world rotation so they stay level. In Limited mode the centre swings between 0 and 180 degrees,
 * reversing the sign of i at each end. Otherwise it spins steadily at Velocity degrees per second.
 * A pendulum with Sync set and SyncChild clear stays still until its ChildToSyncronize reports
 * IsInPoint, then marks both as Syncronized.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class PendulumPlataform : MonoBehaviour
{
    public bool Sync;
    public PendulumPlataform ChildToSyncronize;
    public bool Syncronized;
    public bool SyncChild;
    public bool IsInPoint;
    public GameObject PendulumCenter;
    public GameObject[] Plataform;
    public float Velocity;
    public bool Limited;
    /// <summary>
    /// i is the swing direction and speed multiplier; Start turns an unset 0 into 1 so Limited
    /// swinging moves.
    /// </summary>
    public int i, j;
    public int NumberOfArms;
        // Use this for initialization
    void Start ()
    {
        PendulumCenter = transform.GetChild(0).gameObject;
        if (i == 0)
        {
            i = 1;
        }
	}

    // Update is called once per frame
    void Update ()
    {
        // This loop's local i hides the field only inside the loop; later uses of i mean the
        // direction field.
        for (int i = 0; i < Plataform.Length; i++)
        {
            Plataform[i].transform.eulerAngles = new Vector3(0, 0, 0);
        } 
        if (Limited) 
	    { 
            if (PendulumCenter.transform.localEulerAngles.z >= 180)
            { 
                IsInPoint = true; 
			    i = i * -1; 
            } 
            // Unity reports angles in 0 to 360, so a step below 0 wraps to near 360 and is caught
            // by the >= 180 test instead.
            if (PendulumCenter.transform.localEulerAngles.z <= 0) 
            {   
                IsInPoint = true; 
			    i = i * -1;  }
                if (SyncChild == false && Sync == true && ChildToSyncronize.IsInPoint == true) 
                {
                ChildToSyncronize.Syncronized = true;
                    Syncronized = true;
                    ChildToSyncronize.IsInPoint = false;
                    IsInPoint = false;
                }
                // This script never sets Syncronized back to false, so once paired the swing keeps
                // running.
                if (Syncronized == true || Sync == false) 
                { 
                    PendulumCenter.transform.localEulerAngles = new Vector3(0, 0,
                        PendulumCenter.transform.localEulerAngles.z + Velocity * i * Time.deltaTime); 
                } 
            } 
            else { 
                if (NumberOfArms == 1)
                {
                    PendulumCenter.transform.eulerAngles = new Vector3(0, 0,
                        PendulumCenter.transform.eulerAngles.z + Velocity * Time.deltaTime);
                }
                else 
                {
                    // The body runs once, with j = 0.
                    for (j = 0; j < 1; j++)
                    {
                        PendulumCenter.transform.eulerAngles = new Vector3(0, 0,  
                        PendulumCenter.transform.eulerAngles.z + Velocity * Time.deltaTime); 
                        Plataform[j].transform.eulerAngles = new Vector3(0, 0, 0); 
                    }
                } 
            }
	}
}
