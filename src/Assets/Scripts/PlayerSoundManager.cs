/*
 * Plays player sound effects on one AudioSource chosen by an integer code, rereading the saved SFX
 * volume on each call.
 */
using UnityEngine;

public class PlayerSoundManager : MonoBehaviour {

    public AudioClip[] SwordAir;
    public AudioClip[] JumpVoice;
    public AudioClip[] Fireball;
    public AudioClip[] JumpFall;
    public AudioClip ShockSpell;
    public AudioClip ColdAir;
    public AudioClip[] DamageSound;
    public AudioClip[] TransformSound;
    private AudioSource ASource;


    void Start() {
        ASource = GetComponent<AudioSource>();
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
    }

    private void SetSfxVolume() {
        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
    }

    /// <summary>
    /// Code i selects the sound: 0 sword, 1 jump voice with 40% chance, 2 fireball, 3 fall, 4 shock
    /// spell, 5 cold air, 6 damage, 7 and 8 the two transform clips; other codes play nothing.
    /// </summary>
    public void PlaySFX(int i) {

        ASource.volume = PlayerPrefs.GetFloat("SFXVolume");

        if (i == 0) {
            // Integer Range(0, 3) yields 0 to 2, so SwordAir, JumpVoice and JumpFall need at least
            // three clips; Fireball needs two.
            ASource.PlayOneShot(SwordAir[Random.Range(0, 3)]);
        }

        if (i == 1) {
            if (Random.value < 0.4f) {
                ASource.PlayOneShot(JumpVoice[Random.Range(0, 3)]);
            }
        }

        if (i == 2) {
            ASource.PlayOneShot(Fireball[Random.Range(0, 2)]);
        }
        if (i == 3) {
            // Codes 3 to 5 are skipped while the source reports isPlaying, so they do not overlap.
            if (!ASource.isPlaying) {
                ASource.PlayOneShot(JumpFall[Random.Range(0, 3)]);
            }
        }
        if (i == 4) {
            if (!ASource.isPlaying) {
                ASource.PlayOneShot(ShockSpell);
            }
        }

        if (i == 5) {
            if (!ASource.isPlaying) {
                ASource.PlayOneShot(ColdAir);
            }
        }

        if (i == 6) {
            ASource.PlayOneShot(DamageSound[Random.Range(0, DamageSound.Length)]);
        }

        if (i == 7) {
            ASource.PlayOneShot(TransformSound[0]);
        }

        if (i == 8) {
            ASource.PlayOneShot(TransformSound[1]);
        }
    }
}
