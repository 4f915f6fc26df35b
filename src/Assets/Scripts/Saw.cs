/*
 * Moves a spinning saw between WayPoints, either back and forth or in a cycle, and plays a looping
 * blade sound only while its sprite is visible. Start loads the clip, builds the AudioSource and
 * sets the first target index. Update then checks arrival at WayPoints[AtualPoint], advances the
 * index and steps toward it axis by axis.
 */
using System;
using UnityEngine;


public class Saw : MonoBehaviour
{
    private int i;
    private int j;
    public int AtualPoint;
    public bool Loop;
    public bool DontMove;
    public Transform[] WayPoints;
    private int MaxPoints;
    public int InitialPoint;
    public float Velocity;
    public AudioClip SoundFX;
    public bool IsOnWayPoint;


    void Start()
    {
        SoundFX = Resources.Load("SpinBlade") as AudioClip;

        gameObject.AddComponent<AudioSource>();
        GetComponent<AudioSource>().clip = SoundFX;
        // PlayerPrefs.GetFloat returns 0 when SFXVolume was never saved, so the saw is silent
        // until it is set.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
        GetComponent<AudioSource>().Play();
        // Playback begins at a random point in the clip; the source then stays disabled until
        // Update sees the sprite visible.
        GetComponent<AudioSource>().time = UnityEngine.Random.Range(0, SoundFX.length);
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().enabled = false;

        MaxPoints = WayPoints.Length - 1;
        // i scales every movement step; j is the ping-pong direction, 1 forward and -1 backward.
        i = 1;
        j = 1;
        if (Velocity == 0)
        {
            Velocity = 6f;
        }
        AtualPoint = InitialPoint;
    }
    public void ResetVol()
    {
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
    }
    void Update()
    {
        if (GetComponent<SpriteRenderer>().isVisible)
        {
            GetComponent<AudioSource>().enabled = true;
        }

        if (!GetComponent<SpriteRenderer>().isVisible)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        gameObject.transform.localEulerAngles = new Vector3(
            gameObject.transform.localEulerAngles.x,
            gameObject.transform.localEulerAngles.y,
            gameObject.transform.localEulerAngles.z + 600 * Time.deltaTime);

        if (Loop == false)
        {
            // The arrival radius grows with Velocity so one frame's step still lands inside it: at
            // Velocity 6 it is 0.5, while a step at 60 fps is 0.1.
            if (Vector3.Distance(gameObject.transform.position, WayPoints[AtualPoint].position) < (0.2 + (Velocity * 0.05f)))
            {
                IsOnWayPoint = true;
                if (j == 1)
                {
                    AtualPoint += 1;
                }
                else
                {
                    AtualPoint -= 1;
                }
                // Past either end the index is clamped and j flips. With 3 waypoints, arriving at
                // index 2 gives 3, which clamps to 2; the saw is still inside the radius the next
                // frame, so it moves on to 1.
                if (AtualPoint > MaxPoints || AtualPoint < 0)
                {
                    if (AtualPoint > MaxPoints)
                    {
                        AtualPoint = MaxPoints;
                    }
                    if (AtualPoint < 0)
                    {
                        AtualPoint = 0;
                    }
                    j = j * -1;
                }
            }
            else
            {
                IsOnWayPoint = false;
            }
        }

        else
        {
            // Loop mode uses local positions and a fixed 0.2 radius, and wraps from the last index
            // to 0.
            if (Vector3.Distance(gameObject.transform.localPosition, WayPoints[AtualPoint].localPosition) < 0.2f)
            {
                IsOnWayPoint = true;
                AtualPoint += 1;
                if (AtualPoint > MaxPoints || AtualPoint < 0)
                {
                    if (AtualPoint > MaxPoints)
                    {
                        AtualPoint = 0;
                    }
                    if (AtualPoint < 0)
                    {
                        AtualPoint = 0;
                    }
                }
            }
            else
            {
                IsOnWayPoint = false;
            }
        }
        if (!DontMove)
        {

            float p;
            p = 0.03f;
            // p is a per-axis dead zone, so stepping stops within p of the target coordinate; saws
            // faster than 10 get 0.06.
            if (Velocity > 10)
            {
                p = 0.06f;
            }
            // Each axis moves on its own at full Velocity, so a diagonal leg moves along both axes
            // at once.
            if (transform.position.x + p < WayPoints[AtualPoint].position.x)
            {
                gameObject.transform.position = new Vector3(
                    gameObject.transform.position.x + Velocity * Time.deltaTime * i,
                    gameObject.transform.position.y, gameObject.transform.position.z);
            }
            if (transform.position.x - p > WayPoints[AtualPoint].position.x)
            {
                gameObject.transform.position = new Vector3(
                    gameObject.transform.position.x - Velocity * Time.deltaTime * i,
                    gameObject.transform.position.y,
                    gameObject.transform.position.z);
            }
            if (transform.position.y - p > WayPoints[AtualPoint].position.y)
            {
                gameObject.transform.position = new Vector3(
                    gameObject.transform.position.x,
                    gameObject.transform.position.y - Velocity * Time.deltaTime * i,
                    gameObject.transform.position.z);
            }
            if (transform.position.y + p < WayPoints[AtualPoint].position.y)
            {
                gameObject.transform.position = new Vector3(
                    gameObject.transform.position.x,
                    gameObject.transform.position.y + Velocity * Time.deltaTime * i,
                    gameObject.transform.position.z);
            }
        }
    }
}
