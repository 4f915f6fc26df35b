/*
 * Shows one tutorial prompt, chosen by NTut, while the Player stays inside this trigger. Start
 * resolves the prompt under Tutorials/PC or Tutorials/Mobile according to VersionManager.PC, or
 * for the slide-down case the SlideDown or PCSlideDown object, then hides the other platform's
 * group and every known prompt. OnTriggerStay2D shows the prompt, sets its sprites for mobile,
 * keyboard or joystick, and for fireball and golden refills the player's mana or golden charge.
 * Update pulses the matching on-screen button on mobile or animates the mobile slide-down finger.
 * OnTriggerExit2D hides everything and resets button scales.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerTutorial : MonoBehaviour
{
	#region Variables

	//PUBLIC VARIABLES
	public bool Active;
	public GameObject Tutorial;
	public GameObject SlideDownTutorial;
	/// <summary>
	/// Finger animation step for the mobile slide-down: 0 press (shrink), 1 slide down, 2 release
	/// (grow), then back to 0.
	/// </summary>
	public int SlidePhase;
	public GameObject ManaBottle;
	public GameObject GoldenBottle;

	public GameObject WhiteSquare;
	public GameObject JumpBtn;
	public GameObject AttackBtn;
	public GameObject FireBallBtn;
	public GameObject GoldenBtn;
	/// <summary>
	/// The Jump, Attack, FireBall and Golden arrays are indexed 0 for joystick, 1 for keyboard and
	/// 2 for mobile, as picked in OnTriggerStay2D; ImageDownBtn uses only 0 and 1.
	/// </summary>
	public Sprite[] ImageJumpBtn;
	public Sprite[] ImageAttackBtn;
	public Sprite[] ImageFireBallBtn;
	public Sprite[] ImageGoldenBtn;
	public Sprite[] ImageDownBtn;

	public int NTut; //0 - Jump; 1 - DoubleJump; 2 - Attack; 3 - SlideDown; 4 - Fireball; 5 - Golden;
	/// <summary>
	/// Seconds into the current button pulse, kept between 0 and 0.5 by AnimateBtn.
	/// </summary>
	public float Tempo;

	VersionManager VM;
	public bool Joystic;
	public Player P;
	#endregion

    #region BuiltIn Methods
    /// <summary>
    /// Start is called just once before the first Update frame
    /// </summary>
    private void Start()
    {
		// The scene needs a Player-tagged object and an object named VersionManager. The canvas
		// buttons may be missing at this point; Update searches for them again.
		P = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		VM = GameObject.Find("VersionManager").GetComponent<VersionManager>();
		JumpBtn = GameObject.Find("Canvas/JumpBtn");
		AttackBtn = GameObject.Find("Canvas/AttackBtn");
		FireBallBtn = GameObject.Find("Canvas/ShootBtn");
		GoldenBtn = GameObject.Find("Canvas/GoldenBtn");

		if (Input.GetJoystickNames().Length > 0) { Joystic = true; }


		// GameObject.Find only returns active objects, so each prompt is looked up here while
		// still active and is hidden only at the end of Start.
		if (NTut == 0)
		{
			if (VM.PC)
			{
				Tutorial = GameObject.Find("Tutorials/PC/Jump").gameObject;
			}
			else
			{
				Tutorial = GameObject.Find("Tutorials/Mobile/Jump").gameObject;
			}
		} 
		if(NTut == 1)
		{
			if(VM.PC)
            {
				Tutorial = GameObject.Find("Tutorials/PC/DoubleJump").gameObject;
			}
            else
            {
				Tutorial = GameObject.Find("Tutorials/Mobile/DoubleJump").gameObject;
			}
		}
		if(NTut == 2)
		{
			if (VM.PC)
			{
				Tutorial = GameObject.Find("Tutorials/PC/Attack").gameObject;
			}
			else
			{
				Tutorial = GameObject.Find("Tutorials/Mobile/Attack").gameObject;
			}
		}
		if (NTut == 3)
		{
			if (!VM.PC)
			{
				// On mobile, PCSlideDown is hidden and SlideDown is kept. On PC it is the reverse,
				// and the PC SlideDown prompt is also resolved and hidden.
				GameObject.Find("PCSlideDown").SetActive(false);
				SlideDownTutorial = GameObject.Find("SlideDown").gameObject;
			}
			else
			{
				SlideDownTutorial = GameObject.Find("PCSlideDown").gameObject;
				GameObject.Find("SlideDown").SetActive(false);
				Tutorial = GameObject.Find("Tutorials/PC/SlideDown").gameObject;
				Tutorial.SetActive(false);
			}
			SlideDownTutorial.SetActive(false);
		}
		if(NTut == 4)
        {
			if (VM.PC)
			{
				Tutorial = GameObject.Find("Tutorials/PC/Fireball").gameObject;
			}
			else
			{
				Tutorial = GameObject.Find("Tutorials/Mobile/Fireball").gameObject;
			}
		}
		if (NTut == 5)
		{
			if (VM.PC)
			{
				Tutorial = GameObject.Find("Tutorials/PC/Golden").gameObject;
			}
			else
			{
				Tutorial = GameObject.Find("Tutorials/Mobile/Golden").gameObject;
			}
		}
		// The unused platform group is switched off after the lookups above, because Find cannot
		// reach anything beneath it afterwards.
		if (VM.PC)
		{
			if (GameObject.Find("Tutorials/Mobile"))
			{
				GameObject.Find("Tutorials/Mobile").SetActive(false);
			}
		}
		else
		{
			if (GameObject.Find("Tutorials/PC"))
			{
				GameObject.Find("Tutorials/PC").SetActive(false);
			}
		}

			if (Tutorial) { Tutorial.SetActive(false); }

		// Every known prompt on both platforms starts hidden and appears only when the player
		// enters.
		if (GameObject.Find("Tutorials/PC/Jump")) { GameObject.Find("Tutorials/PC/Jump").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/Jump")) { GameObject.Find("Tutorials/Mobile/Jump").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/DoubleJump")) { GameObject.Find("Tutorials/Mobile/DoubleJump").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/PC/DoubleJump")) { GameObject.Find("Tutorials/PC/DoubleJump").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/Attack")) { GameObject.Find("Tutorials/Mobile/Attack").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/PC/Attack")) { GameObject.Find("Tutorials/PC/Attack").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/Fireball")) { GameObject.Find("Tutorials/Mobile/Fireball").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/PC/Fireball")) { GameObject.Find("Tutorials/PC/Fireball").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/Golden")) { GameObject.Find("Tutorials/Mobile/Golden").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/PC/Golden")) { GameObject.Find("Tutorials/PC/Golden").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/Mobile/SlideDown")) { GameObject.Find("Tutorials/Mobile/SlideDown").gameObject.SetActive(false); }
		if (GameObject.Find("Tutorials/PC/SlideDown")) { GameObject.Find("Tutorials/PC/SlideDown").gameObject.SetActive(false); }
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update()
    {

		// While the mobile slide-down object is shown, one step of the finger animation runs per
		// frame, chosen by SlidePhase.
		if (NTut == 3)
		{
			if (SlideDownTutorial)
			{
				if (!VM.PC && SlideDownTutorial.activeSelf)
				{
					if (SlidePhase == 0)
					{
						FingerTouch();
					}
					if (SlidePhase == 1)
					{
						FingerSlide();
					}
					if (SlidePhase == 2)
					{
						FingerExit();
					}
				}
				if (VM.PC && SlideDownTutorial.activeSelf)
				{
					SlideDownTutorial.SetActive(true);
				}
			}
		}


		if (Tutorial)
		{
			// On mobile, while a prompt other than slide-down is showing, the button it refers to
			// is pulsed; NTut 0 and 1 both pulse the jump button.
			if (NTut != 3 && !VM.PC)
			{
				if (Tutorial.activeSelf)
				{
					if (NTut == 0 || NTut == 1)
					{
						if (!JumpBtn)
						{
							JumpBtn = GameObject.Find("Canvas/JumpBtn");
						}
						AnimateBtn(JumpBtn);
					}
					if (NTut == 2)
					{
						if (!AttackBtn)
						{
							AttackBtn = GameObject.Find("Canvas/AttackBtn");
						}
						AnimateBtn(AttackBtn);
					}
					if (NTut == 4)
					{
						if (!FireBallBtn)
						{
							FireBallBtn = GameObject.Find("Canvas/ShootBtn");
						}
						AnimateBtn(FireBallBtn);
					}
					if (NTut == 5)
					{
						if (!GoldenBtn)
						{
							GoldenBtn = GameObject.Find("Canvas/GoldenBtn");
						}
						AnimateBtn(GoldenBtn);
					}
				}
			}
		}
	}
	#endregion

	#region Methods

	private void AnimateBtn(GameObject Btn)
	{

		// At Tempo 0 the button is scaled to 1.2, after 0.25 s it returns to 1, and after 0.5 s
		// Tempo restarts at 0 so the next frame enlarges it again. At 60 fps that is about 15
		// frames large and 15 normal.
		if (Tempo == 0)
		{
			Btn.GetComponent<RectTransform>().transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}

		Tempo += Time.deltaTime;

		if (Tempo > 0.25f)
		{
			Btn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (Tempo > 0.5f)
		{
			Tempo = 0;
		}
	}
	/// <summary>
	/// Places the finger (first child) at local (0.5, 7) and shrinks its x and y by 0.5 per second
	/// until x is at most 0.28, then moves to phase 1. Starting from 0.35, as FingerExit leaves it,
	/// this takes about 0.14 s; z scale is set to 0.
	/// </summary>
	public void FingerTouch()
	{
		SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.5f, 7, 0);
		if (SlideDownTutorial.transform.GetChild(0).transform.localScale.x > 0.28f)
		{
			SlideDownTutorial.transform.GetChild(0).transform.localScale = new Vector3(SlideDownTutorial.transform.GetChild(0).transform.localScale.x - 0.5f * Time.deltaTime, SlideDownTutorial.transform.GetChild(0).transform.localScale.y - 0.5f * Time.deltaTime, 0);
		}
		else
		{
			SlidePhase = 1;
		}
	}
	/// <summary>
	/// Moves the finger down 15 units per second until y is at most -6. From y 7 that is 13 units,
	/// about 0.87 s.
	/// </summary>
	public void FingerSlide()
	{
		if (SlideDownTutorial.transform.GetChild(0).transform.localPosition.y > -6)
		{
			SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.5f, SlideDownTutorial.transform.GetChild(0).transform.localPosition.y - 15 * Time.deltaTime, 0);
		}
		else
		{
			SlidePhase = 2;
		}
	}
	/// <summary>
	/// Grows the finger back until x reaches 0.35, then returns to phase 0, where FingerTouch snaps
	/// it back to y 7.
	/// </summary>
	public void FingerExit()
	{
		if (SlideDownTutorial.transform.GetChild(0).transform.localScale.x < 0.35f)
		{
			SlideDownTutorial.transform.GetChild(0).transform.localScale = new Vector3(SlideDownTutorial.transform.GetChild(0).transform.localScale.x + 0.5f * Time.deltaTime, SlideDownTutorial.transform.GetChild(0).transform.localScale.y + 0.5f * Time.deltaTime, 0);
		}
		else
		{
			SlidePhase = 0;
		}
	}
	/// <summary>
	/// Runs on every physics step while a Player-tagged collider overlaps, so activation, sprites
	/// and the refill checks below are applied again each step.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag=="Player")
		{
			if(NTut == 3)
			{
				if (!VM.PC)
				{
					SlideDownTutorial.SetActive(true);
				}
				else
				{
					// On PC, the slide-down prompt shows the keyboard down sprite when no joystick
					// is connected. With a joystick it shows the joystick down sprite, and its
					// ImageB shows the joystick jump sprite.
					Tutorial.SetActive(true);
					if (Input.GetJoystickNames().Length == 0)
					{
						Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageDownBtn[1];
						Tutorial.transform.Find("Image").GetComponent<Image>().SetNativeSize();
					}
					else
					{
						Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageDownBtn[0];
						Tutorial.transform.Find("Image").GetComponent<Image>().SetNativeSize();
						Tutorial.transform.Find("ImageB").GetComponent<Image>().sprite = ImageJumpBtn[0];
					}
					SlideDownTutorial.SetActive(true);
				}
			}
			// Slide-down is handled above. The fireball prompt is shown after its mana check, and
			// the golden prompt only when the golden refill runs.
			if (NTut != 4 && NTut != 5 && NTut != 3)
			{
				    Tutorial.SetActive(true);
			}

			if(NTut == 0)
			{
				if (!VM.PC)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[2];
				}
				else if (Input.GetJoystickNames().Length == 0)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[1];
				}
				else
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[0];
				}
			}

			if(NTut == 1)
			{
				if (!VM.PC)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[2];
					Tutorial.transform.Find("ImageB").GetComponent<Image>().sprite = ImageJumpBtn[2];

				}
				else if (Input.GetJoystickNames().Length == 0)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[1];
					Tutorial.transform.Find("ImageB").GetComponent<Image>().sprite = ImageJumpBtn[1];
				}
				else
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageJumpBtn[0];
					Tutorial.transform.Find("ImageB").GetComponent<Image>().sprite = ImageJumpBtn[0];
				}
			}
			if(NTut == 2)
			{
				if (!VM.PC)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageAttackBtn[2];

				}
				else if (Input.GetJoystickNames().Length == 0)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageAttackBtn[1];
				}
				else
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageAttackBtn[0];
				}
			}
			if(NTut == 4)
			{
				if (!VM.PC)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageFireBallBtn[2];

				}
				else if (Input.GetJoystickNames().Length == 0)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageFireBallBtn[1];
				}
				else
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageFireBallBtn[0];
				}
				// The fireball is granted when ManaIndex is below 1 or TempSpell is negative. A
				// negative TempSpell, and a TempMana of -1, are set to 0 and saved to the slot in
				// use, and the UI is rebuilt before ManaIndex is set to 3 and ConsumeMana(3) is
				// called.
				if (P.ManaIndex< 1 || P.MUI.SL.TempSpell<0)
				{
					if(P.MUI.SL.TempSpell < 0) { P.MUI.SL.TempSpell = 0; if (P.MUI.SL.TempMana == -1) { P.MUI.SL.TempMana = 0; } P.MUI.SL.SaveFile(P.MUI.GetComponent<PlayerPrefsManager>().SlotInUse); }
					P.MUI.ConfigureUI();
					P.ManaIndex = 3;
					P.MUI.ConsumeMana(3);
				}
			}
			if(NTut == 5)
			{
				if (!VM.PC)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageGoldenBtn[2];
				}
				else if (Input.GetJoystickNames().Length == 0)
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageGoldenBtn[1];
				}
				else
				{
					Tutorial.transform.Find("Image").GetComponent<Image>().sprite = ImageGoldenBtn[0];
				}
				// The refill runs only while Golden is 0 and the player is not in golden form. A
				// TempGolden of -1 is first set to 0 and saved, then Golden becomes 1 and
				// GoldenAquired 0.
				if (P.Golden == 0 && !P.IsGoldenForm)
				{
					if (P.MUI.SL.TempGolden == -1) { P.MUI.SL.TempGolden = 0; P.MUI.SL.SaveFile(P.MUI.GetComponent<PlayerPrefsManager>().SlotInUse);  }
					P.Golden = 1;
					P.MUI.ConfigureUI();
					P.GoldenAquired = 0;
					if (!Tutorial.activeSelf)
					{
						Tutorial.SetActive(true);
					}
				}
			}

			if(NTut == 4)
			{
				Tutorial.SetActive(true);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Each cached button goes back to scale 1, so a pulse cut off mid-cycle does not leave
			// it enlarged.
			if(NTut!= 3)
            {
				if (JumpBtn)
				{
					JumpBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if (AttackBtn)
				{
					AttackBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if (FireBallBtn)
				{
					FireBallBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
				}
				if (GoldenBtn)
				{
					GoldenBtn.GetComponent<RectTransform>().transform.localScale = new Vector3(1f, 1f, 1f);
				}
				
			}
			if(NTut == 3)
			{
				if (VM.PC)
				{
					SlideDownTutorial.SetActive(false);
				}
				if (!VM.PC)
				{
					// The mobile finger is moved back to the top before hiding. SlidePhase keeps
					// its value, so on re-entry the animation resumes from that phase.
					SlideDownTutorial.transform.GetChild(0).transform.localPosition = new Vector3(0.35f, 7, 0);
				}
				SlideDownTutorial.SetActive(false);
			}

			if (Tutorial) { Tutorial.SetActive(false); }
			// When WhiteSquare is set, it is hidden and Tempo restarts at 0, so the next pulse
			// begins with the enlarged frame.
			if (WhiteSquare)
			{
				WhiteSquare.SetActive(false);
				Tempo = 0;
			}
		}
	}
	#endregion
}
