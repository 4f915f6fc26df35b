/*
 * Moves a platform through WayPoints each frame while Active. It steps the x and y axes separately
 * toward the current target and picks the next target once within 0.2 units. Without Loop it runs
 * back and forth between the ends, and with Loop it wraps from the last point to the first. When
 * IsSincro is set, it waits at each point until SincredPlatform also reports InPoint. A movement
 * sound plays only while the sprite is visible.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    Vector3 OriginalPosition;
    Vector3 LeftPosition;
    Vector3 RightPosition;
    /// <summary>
    /// i multiplies every step and stays 1; j is the direction through WayPoints, 1 forward and -1
    /// back.
    /// </summary>
    int i;
    int j;
    /// <summary>
    /// AtualPoint is the index of the waypoint currently being approached, starting at
    /// InitialPosition.
    /// </summary>
    int AtualPoint;
    public bool Loop;
    public bool ActiveOnContact;
    public bool ActiveOnLever;
    public Transform[] WayPoints;
    int MaxPoints;
    public float Velocity;
    public GameObject Player;
    public int InitialPosition;
    public bool Active;
    public bool IsSincro;
    public bool Sincronized;
    public bool InPoint;
    public Platform SincredPlatform;

    public AudioSource ASource;
    public AudioClip[] SoundEffects;

    // Start is called before the first frame update
    void Start()
    {
        // MaxPoints is the last valid index, for example 2 for three waypoints.
        MaxPoints = WayPoints.Length - 1;
        i = 1;
        j = 1;
        OriginalPosition = gameObject.transform.position;
        // A Velocity of 0 is treated as unset and becomes 4 units per second.
        if(Velocity == 0)
        {
            Velocity = 4;
        }
        Player = GameObject.Find("Player");
        AtualPoint = InitialPosition;

        // A platform with neither activation mode set runs from the start; ActiveOnContact waits
        // for OnCollisionStay2D, and nothing in this class sets Active for ActiveOnLever.
        if(ActiveOnContact == false && ActiveOnLever == false)
        {
            Active = true;
        }

        // Starting Sincronized true lets a synced platform move toward its first point before any
        // handshake.
        Sincronized = true;

        if(GetComponent<AudioSource>())
        {
         ASource = GetComponent<AudioSource>();
        }
        else
        {
            ASource = gameObject.AddComponent<AudioSource>();
        }

        // Replaces whatever clips were assigned with the single MovePlatform clip loaded from
        // Resources.
        SoundEffects = new AudioClip[1];
        SoundEffects[0] = Resources.Load("MovePlatform") as AudioClip;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Active == true)
        {
            if (GetComponent<SpriteRenderer>().isVisible)
            {
                // Restarts the clip whenever it finishes, so it repeats while the platform is
                // active and on screen.
                if (!ASource.isPlaying)
                {
                    ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                    ASource.PlayOneShot(SoundEffects[0]);
                }
            }
            else
            {
                ASource.Stop();
            }


            if (Loop == false)
            {
                if (Vector3.Distance(gameObject.transform.position, WayPoints[AtualPoint].position) < 0.2f)
                {
                    InPoint = true;

                    // On arrival a synced platform stops moving until its partner is also InPoint;
                    // then it marks both as Sincronized and advances, so the pair leaves their
                    // points together.
                    Sincronized = false;
                    if (IsSincro == false || (IsSincro == true && SincredPlatform.InPoint == true))
                    {
                        if (SincredPlatform)
                        {
                            SincredPlatform.Sincronized = true;
                        }
                        Sincronized = true;

                        if (j == 1)
                        {
                            AtualPoint++;
                        }
                        else
                        {
                            AtualPoint--;
                        }
                    }




                    // Clamps the index back to the end and reverses j; for example, with MaxPoints
                    // 2 the index goes 2 to 3, is clamped to 2 and j becomes -1, so the next
                    // arrival check steps it to 1.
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
                    InPoint = false;
                }
            }

            if (Loop == true)
            {
                if (Vector3.Distance(gameObject.transform.position, WayPoints[AtualPoint].position) < 0.2f)
                {
                    InPoint = true;
                    // In Loop mode the index only increments and wraps to 0 past MaxPoints, so
                    // with three points it cycles 0, 1, 2, 0.
                    if (j == 1)
                    {
                        AtualPoint++;
                    }


                    if (AtualPoint > MaxPoints)
                    {
                        AtualPoint = 0;
                    }
                }
            }

            if (IsSincro == false || (IsSincro == true && Sincronized == true))
            {

                // Each axis moves Velocity * deltaTime toward the target when it is more than 0.01
                // away; at Velocity 4 and a 0.02 s frame that is 0.08 per axis, so a diagonal
                // target moves on both axes at once.
                if (WayPoints[AtualPoint].position.x >= transform.position.x + 0.01f)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x + (Velocity * Time.deltaTime * i), gameObject.transform.position.y, gameObject.transform.position.z);  //move pra direita
                    // An overshoot of more than 0.1 snaps back to 0.05 past the target, which
                    // still lies inside the 0.2 arrival radius.
                    if (transform.position.x > WayPoints[AtualPoint].position.x + 0.1f)
                    {
                        gameObject.transform.position = new Vector3(WayPoints[AtualPoint].position.x + 0.05f, gameObject.transform.position.y, gameObject.transform.position.z);
                    }
                }

                if (WayPoints[AtualPoint].position.x < transform.position.x - 0.01f)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x - (Velocity * Time.deltaTime * i), gameObject.transform.position.y, gameObject.transform.position.z);
                    if (transform.position.x < WayPoints[AtualPoint].position.x - 0.1f)
                    {
                        gameObject.transform.position = new Vector3(WayPoints[AtualPoint].position.x - 0.05f, gameObject.transform.position.y, gameObject.transform.position.z);
                    }
                }

                if (WayPoints[AtualPoint].position.y <= transform.position.y - 0.01f)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - (Velocity * Time.deltaTime * i), gameObject.transform.position.z);
                    if (transform.position.y < WayPoints[AtualPoint].position.y - 0.1f)
                    {
                        gameObject.transform.position = new Vector3(gameObject.transform.position.x, WayPoints[AtualPoint].position.y - 0.05f, gameObject.transform.position.z);
                    }
                }

                if (WayPoints[AtualPoint].position.y > transform.position.y + 0.01f)
                {
                    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + (Velocity * Time.deltaTime * i), gameObject.transform.position.z);
                    if (transform.position.y > WayPoints[AtualPoint].position.y + 0.1f)
                    {
                        gameObject.transform.position = new Vector3(gameObject.transform.position.x, WayPoints[AtualPoint].position.y + 0.05f, gameObject.transform.position.z);
                    }
                }
            }
        }
        else
        {
            ASource.Stop();
        }
    }
    /// <summary>
    /// Active is only ever set to true here, so once touched by the player a contact platform keeps
    /// running.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player"&&ActiveOnContact==true)
        {
            Active = true;
        }
    }
}
