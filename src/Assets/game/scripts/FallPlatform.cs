/*
 * Runs a crumbling platform that starts hidden, fades in, collapses a set time after the player
 * touches it, and later returns. One timer, FallTime, drives every phase, and whether the Sensor
 * child is active says which phase applies: active means solid and counting toward the fall,
 * inactive means gone and counting toward the return. WaitingComand pauses all of it.
 */
using UnityEngine;

public class FallPlatform : MonoBehaviour
{
    public bool Fixed;
    
    public bool WaitingComand;
    bool Touched;
    float FallTime;
    public float FallTimeLimit;
    public float BackPlatformTime;
    public GameObject DestructEffect;
    public BoxCollider2D[] Colliders;
    public GameObject Sensor;
    Vector3 InitialPosition;

    // Start is called before the first frame update
    void Start()
    {

        Sensor = transform.GetChild(0).gameObject;
        InitialPosition = transform.localPosition;
        // Touched starts true and FallTime starts at BackPlatformTime - 0.5, so the first Update
        // frames go straight into the rise-and-fade phase. With the default of 3 seconds, the
        // platform is solid after half a second.
        Touched = true;
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
        Colliders[0].enabled = false;
        Colliders[1].enabled = false;
        Sensor.SetActive(false);
        // While hidden it sits one unit low; the return phase lifts it 2 units per second,
        // covering that unit in the final 0.5 seconds.
        transform.localPosition = new Vector3(InitialPosition.x, (InitialPosition.y - 1), InitialPosition.z);

        if (FallTimeLimit == 0)
        {
            FallTimeLimit = 2.0f;
        }
        if (BackPlatformTime == 0)
        {
            BackPlatformTime = 3.0f;
        }

        FallTime = BackPlatformTime - 0.5f;
    }

    // Update is called once per frame
    void Update()
    {

        if (!WaitingComand)
        {
            if (Touched)
            {

                FallTime += Time.deltaTime;

                if(FallTime > FallTimeLimit - 0.5f)
                {
                    if (Sensor.activeSelf)
                    {
                        // In the last half second before falling it jitters each frame by a random
                        // 0 to 0.25 offset, up and right only, from its resting position.
                        transform.localPosition = new Vector3(InitialPosition.x + Random.Range(0.0f, 0.25f), InitialPosition.y + Random.Range(0.0f, 0.25f), InitialPosition.z);
                    }
                }

                if (FallTime > FallTimeLimit)
                {
                    
                    if (Sensor.activeSelf)
                    {
                        transform.localPosition = InitialPosition;
                        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0);
                        Instantiate(DestructEffect, transform.position, transform.rotation);
                        Colliders[0].enabled = false;
                        Colliders[1].enabled = false;
                        // Resetting the timer here makes the return count start at the collapse.
                        // With the defaults, the platform stays gone until FallTime passes 2.5,
                        // then rises and becomes solid at 3.
                        FallTime = 0;
                        Sensor.SetActive(false);
                        transform.localPosition = new Vector3(InitialPosition.x, (InitialPosition.y - 1), InitialPosition.z);
                    }
                    
                }

                if(FallTime > BackPlatformTime - 0.5f)
                {

                    if (!Sensor.activeSelf)
                    {
                        if(transform.localPosition.y < InitialPosition.y)
                        {
                            transform.localPosition = new Vector3(InitialPosition.x, transform.localPosition.y + Time.deltaTime*2.0f, InitialPosition.z);
                        }
                        // Alpha exactly 0 marks the first fade frame; alpha jumps to half, then
                        // climbs 2 per second to full in about 0.25 seconds.
                        if (GetComponent<SpriteRenderer>().material.color.a == 0)
                        {
                            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 0.5f);
                        }

                        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, GetComponent<SpriteRenderer>().material.color.a + (Time.deltaTime * 2.0f));
                        if(GetComponent<SpriteRenderer>().material.color.a  > 1)
                        {

                            GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                            
                        }
                       
                    }
                }
                

                if (FallTime > BackPlatformTime)
                {
                   
                    if (!Sensor.activeSelf)
                    {
                        Colliders[0].enabled = true;
                        Colliders[1].enabled = true;
                        FallTime = 0;
                        Touched = false;
                        Sensor.SetActive(true);
                    }
                }
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (!Fixed)
            {
                // The player leaving does not clear Touched, so the collapse proceeds anyway.
                // Fixed platforms ignore touches and never fall.
                Touched = true;
            }
        }
    }
}
