/*
 * Shows a chest as already open when the save slot records its piece as collected, and otherwise
 * offers it to the player as an interaction target. On the first LateUpdate it loads the slot in
 * use, picks one of three piece arrays by RelicID, and checks the entry at PieceID. A 1 there
 * swaps in the open sprite and disables the box collider. Once the open sprite is showing, the
 * opening sound can play and Brilho is destroyed after 0.27 seconds. The trigger handlers set or
 * clear the PlayerBtns interaction target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bau : MonoBehaviour
{
    public Sprite BauAberto;
    public bool HasRelic;
    public bool HasWeapon;
    public int WeaponID;
    public bool HasSpell;
    public int SpellID;
    public GameObject Brilho;
    public int RelicID;
    public int PieceID;
    bool Configured;
    float OpenedTime;
    public AudioSource ASource;
    public AudioClip SoundOpen;
    public void Start()
    {
    }

    private void LateUpdate()
    {
        // Runs once. Until Configured is set, both trigger handlers ignore the player.
        if (Configured == false)
        {
            GameObject.Find("Canvas").GetComponent<SaveLoad>().LoadFile(GameObject.Find("Canvas").GetComponent<PlayerPrefsManager>().SlotInUse);
            if(RelicID == 0)
            {
                if(GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsGreenMedal[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            if (RelicID == 1)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsHorseToy[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            if (RelicID == 2)
            {
                if (GameObject.Find("Canvas").GetComponent<SaveLoad>().TempPartsArmor[PieceID] == 1)
                {
                    GetComponent<SpriteRenderer>().sprite = BauAberto;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            Configured = true;
        }
        if (GetComponent<SpriteRenderer>().sprite == BauAberto)
        {
            // OpenedTime is zero only on the first frame the open sprite shows, so the sound plays
            // at most once. If the chest is off screen on that frame, it never plays. A chest
            // shown open from the save also plays it on its first visible frame.
            if(OpenedTime == 0 && GetComponent<SpriteRenderer>().isVisible)
            {
                ASource.volume = PlayerPrefs.GetFloat("SFXVolume");
                ASource.PlayOneShot(SoundOpen);
            }
            OpenedTime += Time.deltaTime;
            if(OpenedTime >= 0.27f)
                Destroy(Brilho);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player" && Configured && GetComponent<SpriteRenderer>().sprite != BauAberto)
        {
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = gameObject;
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteractID = 0;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        // Unlike enter, exit does not check the sprite, so leaving an opened chest still clears
        // the target.
        if (other.gameObject.tag == "Player" && Configured)
        {
            GameObject.Find("Canvas").GetComponent<PlayerBtns>().ObjectToInteract = null;
        }
    }
}
