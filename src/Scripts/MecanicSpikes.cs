/*
 * A timed spike trap that loops between an armed phase, with the spike collider on and the Spikes
 * child raised, and a disarmed phase, with the collider off and the child lowered. Update advances
 * one timer and shakes the spikes through ShakeSpikes during the last 0.75 s of either phase. When
 * the timer reaches the phase length it flips the phase, then slides the child toward the new
 * height. Sounds play only while a child sprite is visible, at the saved SFX volume, and Sounds
 * needs at least three clips. With Fixed set, Update does nothing and the spikes stay where Start
 * left them.
 */
using UnityEngine;

public class MecanicSpikes : MonoBehaviour
{
    GameObject SpikesGroup;

    public float Tempo;
    public float TimeShake;
    public float TimeArmed;
    public float TimeDisarmed;
    public float DelayToStart;
    bool Active;
    int i;
    int j;
    public bool IsVertical;
    public bool Fixed;

    public AudioSource ASource;
    public AudioClip[] Sounds;

    // Start is called before the first frame update
    void Start()
    {
        ASource = GetComponent<AudioSource>();

        // A zero in the inspector counts as unset, so each phase defaults to 3 seconds.
        if(TimeArmed ==0)
        {
            TimeArmed = 3f;
        }
        if (TimeDisarmed == 0)
        {
            TimeDisarmed = 3f;
        }

        Active = true;
        // Starting the timer 0.75 s before the armed phase ends makes the first shake begin after
        // DelayToStart seconds. For example, with TimeArmed 3 and DelayToStart 1, Tempo starts at
        // 1.25 and reaches the 2.25 shake mark one second later.
        Tempo=TimeArmed-0.75f- DelayToStart;
        SpikesGroup = transform.Find("Spikes").gameObject;
        if(Fixed == false)
        {
            SpikesGroup.transform.localPosition = new Vector3(0, 1, 0);
        }


    }


    // Update is called once per frame
    void Update()
    {
        if(Fixed == false)
        {
            Tempo = Tempo + Time.deltaTime;
            if (Active == true)
            {
                if (Tempo >= TimeArmed - 0.75f && Tempo < TimeArmed)
                {
                    ShakeSpikes();
                }
                if (Tempo >= TimeArmed)
                {
                    // Zeroing TimeShake lets the next ShakeSpikes call play the warning sound
                    // again.
                    TimeShake = 0;
                    Active = false;
                    SpikesGroup.GetComponent<BoxCollider2D>().enabled = false;
                    Tempo = 0;
                }
            }
            else
            {
                if (Tempo >= TimeDisarmed - 0.75f && Tempo < TimeDisarmed)
                {
                    ShakeSpikes();
                }
                if (Tempo >= TimeDisarmed)
                {
                    TimeShake = 0;
                    if (Active == false)
                    {
                        ASource.Stop();
                        if (GetComponentInChildren<SpriteRenderer>().isVisible)
                        {
                            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                            // Sounds[1] marks the switch back to the armed phase.
                            ASource.PlayOneShot(Sounds[1]);
                        }
                    
                    }
                    SpikesGroup.GetComponent<BoxCollider2D>().enabled = true;
                    Active = true;
                    Tempo = 0;
                }
            }

            if (Active == true)
            {
                // The child rises at 20 units per second until it reaches local y -1, and the step
                // that crosses that height plays Sounds[2] once. For example, y -1.2 with a 0.016
                // s frame moves to -0.88 and plays the clip, and no further rise happens.
                if (SpikesGroup.transform.localPosition.y < -1)
                {
                    if ((SpikesGroup.transform.localPosition.y + (20 * Time.deltaTime)) >= -1)
                    {
                        ASource.Stop();
                        if (GetComponentInChildren<SpriteRenderer>().isVisible)
                        {
                            ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                            ASource.PlayOneShot(Sounds[2]);
                        }
                    }
                    SpikesGroup.transform.localPosition = new Vector3(SpikesGroup.transform.localPosition.x, SpikesGroup.transform.localPosition.y + (20 * Time.deltaTime), SpikesGroup.transform.localPosition.z);
                }

            }

            if (Active == false)
            {
                // Lowering runs at the same speed and stops once y is at or below -2.5.
                if (SpikesGroup.transform.localPosition.y > -2.5)
                {
                    ASource.Stop();
                    SpikesGroup.transform.localPosition = new Vector3(SpikesGroup.transform.localPosition.x, SpikesGroup.transform.localPosition.y - (20 * Time.deltaTime), SpikesGroup.transform.localPosition.z);
                }
            }
        
    }
    }
    /// <summary>
    /// Moves the child 0.6 units up, then back down, alternating every 0.05 s. j remembers which
    /// way the next step goes and keeps that value across cycles.
    /// </summary>
    void ShakeSpikes()
    {
        if (TimeShake == 0)
        {
            if (GetComponentInChildren<SpriteRenderer>().isVisible)
            {
                ASource.Stop();
                ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                ASource.PlayOneShot(Sounds[0]);
            }
        }
            TimeShake = TimeShake + Time.deltaTime;

            // TimeShake is reset to a tiny positive value rather than zero, so the warning sound
            // plays only on the first call of each shake window.
            if (TimeShake > 0.05f)
            {
                if (j == 0)
                {
                    SpikesGroup.transform.localPosition = new Vector3(SpikesGroup.transform.localPosition.x, SpikesGroup.transform.localPosition.y + 0.6f, SpikesGroup.transform.localPosition.z);
                    j = 1;
                    TimeShake = 0.00001f;
                }
                else
                {
                    TimeShake = 0.00001f;
                    SpikesGroup.transform.localPosition = new Vector3(SpikesGroup.transform.localPosition.x, SpikesGroup.transform.localPosition.y - 0.6f, SpikesGroup.transform.localPosition.z);
                    j = 0;
                }
            }


        

    }
}
