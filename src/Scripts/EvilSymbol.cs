/*
 * Shows a bobbing BaloonDestroy prompt above a symbol while the player stands in its trigger, as
 * long as the symbol is not destroyed, and hides the prompt when the player leaves.
 * ConfigureCaptured puts the symbol straight into the destroyed state: it disables the colliders
 * on itself and on the child animator's object, hides the prompt and sets the animator's Destroy
 * flag.
 */
using UnityEngine;

public class EvilSymbol : MonoBehaviour
{
    public int IDRelativeCheckPoint;

    public Sprite Broken;
    public bool Destroyed;

    public GameObject BaloonDestroy;
    /// <summary>
    /// Bob direction: 1 moves the prompt up and -1 moves it down.
    /// </summary>
    int i;
    public Animator Anim;
    public AudioClip DestroySound;
    // Start is called before the first frame update
    void Start()
    {
        i = 1;
        BaloonDestroy = transform.Find("BaloonDestroy").gameObject;
        BaloonDestroy.SetActive(false);
        Anim = GetComponentInChildren<Animator>();

    }
    public void ConfigureCaptured()
    {
        // Covers the case where this runs before Start has assigned the prompt.
        if (BaloonDestroy == false)
            BaloonDestroy = transform.Find("BaloonDestroy").gameObject;
        Anim = GetComponentInChildren<Animator>();
        Anim.GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        Destroyed = true;
        BaloonDestroy.SetActive(false);
        Anim.SetBool("Destroy", true);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(Destroyed == false)
            {
                BaloonDestroy.SetActive(true);
                // The prompt rises at 1 unit per second until its local y passes 3, then sinks
                // until it is below 1.7. Local x and z are reset to 0 on every step.
                if (i > 0)
                {
                    BaloonDestroy.transform.localPosition = new Vector3(0, BaloonDestroy.transform.localPosition.y + Time.deltaTime, 0);
                    if (BaloonDestroy.transform.localPosition.y > 3)
                        i = -1;
                }
                if(i < 0)
                {
                    BaloonDestroy.transform.localPosition = new Vector3(0, BaloonDestroy.transform.localPosition.y - Time.deltaTime, 0);
                    if (BaloonDestroy.transform.localPosition.y < 1.7f)
                        i = 1;
                }
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (Destroyed == false)
            {
                BaloonDestroy.SetActive(false);
            }
        }
    }
}
