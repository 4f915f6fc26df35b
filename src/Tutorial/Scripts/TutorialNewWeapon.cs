/*
 * While the player stays in the trigger, shows the tutorial canvas and sets one of two flags from
 * the player's AttackID. Update then shows the message that matches the flag and hides the other.
 * Leaving the trigger hides the whole canvas but keeps the flags. Start needs an object tagged
 * Player that has a Player component, and canvas children named ChangeWeapon and UseAxe.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialNewWeapon : MonoBehaviour
{
    #region Variables

    //PUBLIC VARIABLES
    public GameObject CanvasNewWeapon;

    private GameObject ChangeWeaponMessage;
    private GameObject UseAxeMessage;
	public Player P;
    public bool ChangeWeapon;
    public bool BreakWall;
    #endregion

    #region BuiltIn Methods
    /// <summary>
    /// Start is called just once before the first Update frame
    /// </summary>
    private void Start()
    {
		// Whatever was assigned to P in the Inspector is replaced here.
		P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		ChangeWeaponMessage = CanvasNewWeapon.transform.Find("ChangeWeapon").gameObject;
        UseAxeMessage = CanvasNewWeapon.transform.Find("UseAxe").gameObject;
        CanvasNewWeapon.SetActive(false);
	}

    private void Update()
    {
        if (ChangeWeapon)
        {
            ChangeWeaponMessage.SetActive(true);
            UseAxeMessage.SetActive(false);
        }
        // This check runs after the ChangeWeapon one, so if both flags are true, the UseAxe
        // message is the one left showing.
        if (BreakWall)
        {
            ChangeWeaponMessage.SetActive(false);
            UseAxeMessage.SetActive(true);
        }
    }

	private void OnTriggerStay2D(Collider2D other)
	{
        if (other.gameObject.tag == "Player")
        {
            CanvasNewWeapon.SetActive(true);
            // Any AttackID other than 0 or 1 leaves both flags as they were, so the last message
            // stays on screen.
            if(P.AttackID == 0)
			{
                BreakWall = false;
                ChangeWeapon = true;
            
            }
            if (P.AttackID == 1)
            {
                ChangeWeapon = false;
                BreakWall = true;
            }
        }
        
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
    
            CanvasNewWeapon.SetActive(false);
        }

    }
    #endregion
}
