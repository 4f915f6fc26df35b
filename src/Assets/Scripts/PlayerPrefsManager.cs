/*
 * Loads the music and sound-effect volumes and the active save slot from PlayerPrefs on Awake. It
 * stores default volumes first when FirstPlay reads 0. Each setter writes a value and then reads
 * it back, so the public field matches what PlayerPrefs holds.
 */
using UnityEngine;


public class PlayerPrefsManager : MonoBehaviour
{
    public float Volume;
    public int SlotInUse;
    public float SFXVolume, MusicVolume;

    void Awake()
    {
        // GetInt returns 0 for a missing key, so a fresh install takes this branch. This class
        // never writes FirstPlay itself.
        if (PlayerPrefs.GetInt("FirstPlay") == 0)
        {
            PlayerPrefs.SetFloat("SFXVolume", 0.6f);
            PlayerPrefs.SetFloat("MusicVolume", 0.5f);

        }

        MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        SFXVolume = PlayerPrefs.GetFloat("SFXVolume");
        SlotInUse = PlayerPrefs.GetInt("SlotInUse");
    }

    public void SetSFXVolume(float Volume)
    {
        PlayerPrefs.SetFloat("SFXVolume", Volume);
        SFXVolume = PlayerPrefs.GetFloat("SFXVolume");
    }

    public void SetMusicVolume(float Volume)
    {
        PlayerPrefs.SetFloat("MusicVolume", Volume);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
    }

    public void SeTSlotInUse(int Slot)
    {
        PlayerPrefs.SetInt("SlotInUse", Slot);
        SlotInUse = PlayerPrefs.GetInt("SlotInUse");
    }
}
