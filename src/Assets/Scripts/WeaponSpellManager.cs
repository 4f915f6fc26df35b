/*
 * Grants weapons and spells from chests and shows a timed message about them. CollectItem reloads
 * the current save slot, raises the unlocked count by one when the chest ID is higher, saves, and
 * calls the matching Show method once. Each Show method sets up the panel on its first call, then
 * adds Time.deltaTime to its timer. Update keeps calling it while that timer is non-zero, and
 * after more than 3 seconds the panel closes and P.Talking is cleared.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class WeaponSpellManager : MonoBehaviour {

	public ManagerUI MUI;
	public Player P;

	public GameObject PannelMessage;
	public TextMeshProUGUI MessageText;
	/// <summary>
	/// A timer of 0 means no message is showing; otherwise it holds the seconds shown so far.
	/// </summary>
	float TimeShowWeapon;
	int WeaponCollected;
	float TimeShowSpell;
	int SpellCollected;

	void Start () {
		MUI = GetComponent<ManagerUI> ();
		P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player> ();
		PannelMessage = transform.Find ("Message").gameObject;
		MessageText = PannelMessage.transform.Find ("MessageText").GetComponent<TextMeshProUGUI> ();
		PannelMessage.SetActive (false);
	}

    private void Update()
    {
       
        if (TimeShowWeapon != 0)
        {
			ShowNewWeapon(WeaponCollected);
        }
        if (TimeShowSpell != 0)
        {
	        ShowNewSpell(SpellCollected);
        }
    }

    public void CollectItem (int ItemType, int ItemID )
    {

		if (ItemType == 0) {
			GetComponent<SaveLoad> ().LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);
			// The count rises by only one per chest. With TempWeapon 0 and ItemID 2, one chest
			// gives TempWeapon 1.
			if (GetComponent<SaveLoad> ().TempWeapon < ItemID) {
				GetComponent<SaveLoad> ().TempWeapon++;
				P.WeaponAquired++;
				GetComponent<SaveLoad> ().SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
				ShowNewWeapon (GetComponent<SaveLoad> ().TempWeapon);
			}
		}

		if (ItemType == 1) {
			GetComponent<SaveLoad> ().LoadFile(GetComponent<PlayerPrefsManager>().SlotInUse);
			if (GetComponent<SaveLoad> ().TempSpell < ItemID) {
				// A TempMana of -1 is raised to 0 when a spell is granted.
				if (GetComponent<SaveLoad> ().TempMana == -1) {
					GetComponent<SaveLoad> ().TempMana = 0;
				}
				GetComponent<SaveLoad> ().TempSpell++;
				P.SpellAquired++;
				GetComponent<SaveLoad> ().SaveFile(GetComponent<PlayerPrefsManager>().SlotInUse);
				ShowNewSpell (GetComponent<SaveLoad> ().TempSpell);
			}
		}
    }

	public void ShowNewWeapon(int WeaponID){
		print ("wwww " + WeaponID + " t " + TimeShowWeapon);
		WeaponCollected = WeaponID;
		// Set up only on the first call. Weapon 1 or 2 is also equipped, with a 16-blink change
		// animation.
		if (TimeShowWeapon == 0) {
			MessageText.text = "You got a new weapon!";
			PannelMessage.gameObject.SetActive (true);
			PannelMessage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, PannelMessage.GetComponent<RectTransform> ().localPosition.y, 0);
			P.Talking = true;
			if (WeaponID == 1) {
				MUI.AtualWeapon = 1;
				P.AttackID = 1;
				MUI.ConfigureUI();
				MUI.NBlinkChange = 16;
				MUI.AnimationChangeWeapon (16);
			}
			if (WeaponID == 2) {
				MUI.AtualWeapon = 2;
				P.AttackID = 2;
				MUI.ConfigureUI();
				MUI.NBlinkChange = 16;
				MUI.AnimationChangeWeapon (16);
			}
		}
		// Adding the first frame's deltaTime makes the timer non-zero, so Update carries on
		// calling this method.
		TimeShowWeapon += Time.deltaTime;
		if (TimeShowWeapon > 3) {
			PannelMessage.gameObject.SetActive (false);
			TimeShowWeapon = 0;
			P.Talking = false;
		}
		// Cleared on every call, so the opened chest stops capturing Attack.
		GetComponent<PlayerBtns> ().ObjectToInteract = null;
		GetComponent<ManagerUI>().GetBau = false;
	}

	public void ShowNewSpell(int SpellID){
		SpellCollected = SpellID;
		if (TimeShowSpell == 0) {
			print ("Spell porra " + SpellID);
			MessageText.text = "You got a new spell!";
			PannelMessage.gameObject.SetActive (true);
			PannelMessage.GetComponent<RectTransform> ().localPosition = new Vector3 (0, PannelMessage.GetComponent<RectTransform> ().localPosition.y, 0);
			P.Talking = true;
			// Starting a spell message sets ManaIndex to 3.
			P.ManaIndex = 3;
			if (SpellID == 0) {
				MUI.AtualSpell = 0;
				P.SpellID = 0;
				MUI.ConfigureUI();
				MUI.NBlinkChange = 16;
				MUI.AnimationChangeSpell (16);
			}
			if (SpellID == 1) {
				MUI.AtualSpell = 1;
				P.SpellID = 1;
				MUI.ConfigureUI();
				MUI.NBlinkChange = 16;
				MUI.AnimationChangeSpell (16);
			}
			if (SpellID == 2) {
				MUI.AtualSpell = 2;
				P.SpellID = 2;
				MUI.ConfigureUI();
				MUI.NBlinkChange = 16;
				MUI.AnimationChangeSpell (16);
			}
		}
		TimeShowSpell += Time.deltaTime;
		if (TimeShowSpell > 3) {
			PannelMessage.gameObject.SetActive (false);
			TimeShowSpell = 0;
			P.Talking = false;
		}
		GetComponent<PlayerBtns> ().ObjectToInteract = null;
		GetComponent<ManagerUI>().GetBau = false;
	}
}
