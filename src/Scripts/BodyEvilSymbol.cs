/*
 * Destroys an EvilSymbol when this body's trigger is hit by a fireball or a player attack. It
 * plays the symbol's destroy sound, hides its balloon, starts its Destroy animation and reports
 * special item 0 to the UI manager. The shared ES.Destroyed flag and the disabled collider stop
 * these effects from running more than once. Update reapplies them to a body whose symbol is
 * already marked destroyed while a CheckPoint object exists.
 */
using UnityEngine;
using TMPro;

public class BodyEvilSymbol : MonoBehaviour
{
    /// <summary>
    /// Symbol whose sound, balloon, animation and Destroyed flag this body drives; each callback
    /// dereferences it, so it must be assigned.
    /// </summary>
    public EvilSymbol ES;
    // Update is called once per frame
    public void Update()
    {
        // This sync runs only while a GameObject named CheckPoint exists, and requiring the
        // collider to be enabled makes it fire once, because the block then disables that
        // collider.
        if (GameObject.Find("CheckPoint"))
        {
            if (ES.Destroyed && GetComponent<BoxCollider2D>().enabled == true)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
                ES.Destroyed = true;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
                ES.BaloonDestroy.SetActive(false);
                ES.Anim.SetBool("Destroy", true);
            }
        }
    }

    /// <summary>
    /// Called every physics step while overlapping; disabling the collider ends further calls, and
    /// the Destroyed check skips hits after the symbol is gone.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "FireBall")
        {
            if (!ES.Destroyed)
            {
                // Unlike the PlayerAttack branch, a fireball hit does not shake the camera.
                GetComponent<BoxCollider2D>().enabled = false;
                ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
                ES.Destroyed = true;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
                ES.BaloonDestroy.SetActive(false);
                ES.Anim.SetBool("Destroy", true);
            }
        }
        if (other.gameObject.tag == "PlayerAttack")
        {
            if (!ES.Destroyed)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                ES.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                ES.GetComponent<AudioSource>().PlayOneShot(ES.DestroySound);
                ES.Destroyed = true;
                GameObject.Find("Canvas").GetComponent<ManagerUI>().CollectSpecialItem(0);
                ES.BaloonDestroy.SetActive(false);
                ES.Anim.SetBool("Destroy", true);
            }
        }
    }
}
