/*
 * Turns keyboard, joystick and on-screen button input into flags on Player, which performs the
 * movement and combat itself. Update reads the axes and keys each frame. Unless the player is dead
 * or transforming gold, it calls the same public methods the UI buttons call, so both input paths
 * share the guards inside them. Weapon and spell cycling read the unlocked counts from SaveLoad
 * and mirror the choice into ManagerUI. Attack doubles as interact: with ObjectToInteract set, it
 * opens a chest or advances dialog instead of attacking. R reloads the current scene at any time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerBtns : MonoBehaviour {
	
	public Player P;
	public float h,v;
	/// <summary>
	/// Last held direction, 1 right and -1 left, so the axis release checks only stop the side that
	/// was moving.
	/// </summary>
	int LastDirection;

	public bool InCaveEntrance;
	public CaveEntrance CE;

	public ManagerUI MUI;

	public GameObject ObjectToInteract;
	public int ObjectToInteractID;
	/// <summary>
	/// Raised by ChangeWeapon and ChangeSpell, then consumed by the next Update as if Q or E were
	/// pressed.
	/// </summary>
	bool TouchChangeWeapon,TouchChangeSpell;

	SaveLoad SL;

	public Button RightBtn,LeftBtn,AttackBtn,GoldenBtn,SpellBtn,JumpBtn;

    void Start()
    {
		// A Canvas object carrying ManagerUI and SaveLoad, and a Player-tagged object, must exist
		// when Start runs.
		MUI = GameObject.Find ("Canvas").GetComponent<ManagerUI> ();
		P = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player>();
		SL = MUI.GetComponent<SaveLoad> ();

    }

    void Update()
	{
		// Time scale is reset first because the scene may be left while paused.
		if (Input.GetKeyDown (KeyCode.R)) {
			Time.timeScale = 1f;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
		h = Input.GetAxis ("Horizontal");
		v = Input.GetAxis ("Vertical");

		if(P && !P.TransformingGold && !P.IsDead)
		{
			if(Input.GetKeyDown(KeyCode.E) || TouchChangeSpell)
			{
				// With SL.TempSpell at 0 or below, E keeps SpellID 0. At 1, it cycles 0→1→0, and
				// at 2 or more it cycles 0→1→2→0.
				switch(P.SpellID)
				{
					case 0:
						if(SL.TempSpell > 0)
						{
							P.SpellID = 1;
						}
					break;
					case 1:

						if(SL.TempSpell > 1)
						{
							P.SpellID = 2;
						}else{
							P.SpellID = 0;
						}
						break;

					case 2:
							P.SpellID = 0;
					break;
				}
				// The UI index and blink counters are set on every press, even when the ID did not
				// change.
				MUI.AtualSpell = P.SpellID;
				MUI.NBlinkChange = 4;
				MUI.TimeChangeSpell = 0.0001f;
				TouchChangeSpell = false;
			}
            	if ((Input.GetKeyDown(KeyCode.Q) || TouchChangeWeapon) && !P.Talking && !P.IsGoldenForm)
				{
					// Same cycle against SL.TempWeapon using >=: at 1 it goes 0→1→0, and at 2 it
					// passes through all three.
					switch (P.AttackID)
					{
						case 0:
							if (SL.TempWeapon >= 1)
							{
								P.AttackID = 1;
							}
							break;
						case 1:

							if (SL.TempWeapon >= 2)
							{
								P.AttackID = 2;
							}
							else
							{
								P.AttackID = 0;
							}
							break;

						case 2:
							P.AttackID = 0;
							break;
					}

					// Only weapon 2 shows the arrow count text.
					if (P.AttackID == 2)
					{
						MUI.NArrowText.gameObject.SetActive(true);
					}
					else
					{
						MUI.NArrowText.gameObject.SetActive(false);
					}

					MUI.AtualWeapon = P.AttackID;
					MUI.NBlinkChange = 4;
					MUI.TimeChangeWeapon = 0.0001f;
					TouchChangeWeapon = false;
				}
				// Moving takes the arrow key or an axis value past 0.5.
				if ((Input.GetKey(KeyCode.RightArrow) || h > 0.5f) && !P.Talking && !P.Freezed && !P.IsDead)
				{
					LastDirection = 1;
					RightArrowDown();
				}

				// && binds tighter than ||, so releasing the right arrow key always stops. The
				// axis path stops only when h fell below 0.1, the last direction was right, the
				// key is not held, and the player is neither talking nor frozen.
				if (Input.GetKeyUp(KeyCode.RightArrow) || h < 0.1f && LastDirection == 1 && !Input.GetKey(KeyCode.RightArrow) && !P.Talking && !P.Freezed)
				{
					RightArrowUP();
				}


				//LEFT
				if ((Input.GetKey(KeyCode.LeftArrow) || h < -0.5f) && !P.Talking && !P.Freezed && !P.IsDead)
				{
					LastDirection = -1;
					LeftArrowDown();
				}

				// Mirror of the right-side release, with the axis threshold at -0.1 and
				// LastDirection -1.
				if (Input.GetKeyUp(KeyCode.LeftArrow) || h > -0.1f && LastDirection == -1 && !Input.GetKey(KeyCode.LeftArrow) && !P.Talking && !P.Freezed)
				{
					LeftArrowUP();
				}

				if (Input.GetKey(KeyCode.D) && !P.Talking && !P.Freezed && !P.IsDead)
				{
					GoldenActivate();
				}

				//Jump
				if ((Input.GetButton("JoystickFire0") && !Input.GetKey(KeyCode.DownArrow) && v > -0.1f || Input.GetKey(KeyCode.UpArrow)) && !P.Talking && !P.Freezed && !P.IsDead)
				{
					// Jump fires each frame while JoystickFire0 is held with v above -0.1 and Down
					// not held, or while Up is held.
					Jump();
				}

				if (Input.GetButtonUp("JoystickFire0") || Input.GetKeyUp(KeyCode.UpArrow) && !P.Talking)
				{
					// The Talking check applies only to the Up key release, so releasing
					// JoystickFire0 always calls JumpRelease.
					JumpRelease();
				}


				//Spell
				if (Input.GetButtonDown("JoystickFire1") || Input.GetKeyDown(KeyCode.S))
				{
					// A TempSpell of -1 means no spell is unlocked, so nothing is cast.
					if (SL.TempSpell != -1 && !P.Talking && !P.Freezed && !P.IsDead)
					{
						print("JoystickFire1");
						ShootFireBall();
					}
				}

				if (Input.GetButtonUp("JoystickFire1") || Input.GetKeyUp(KeyCode.S))
				{
					print("JoystickFire1");
					SpellRelease();
				}

				//Attack
				if ((Input.GetButtonDown("JoystickFire2") || Input.GetKeyDown(KeyCode.A)) && !P.Freezed && !P.IsDead)
				{
					Attack();
				}

				if (Input.GetButtonUp("JoystickFire2") || Input.GetKeyUp(KeyCode.A))
				{
					AttackRelease();
				}

				//Golden
				if (Input.GetButtonDown("JoystickFire3") && !P.Freezed && !P.IsDead)
				{
					print("JoystickFire3");
					GoldenActivate();
				}

				if (Input.GetButtonUp("JoystickFire3") || Input.GetKeyUp(KeyCode.D))
				{
					GoldenRelease();
				}

				//CaveEntrance
				if ((Input.GetKeyDown(KeyCode.DownArrow) || v < -0.2f && Input.GetButtonUp("JoystickFire0")) && !P.Freezed && !P.IsDead)
				{
					// Down, or a stick held below -0.2 when JoystickFire0 is released, raises
					// SwipeDown unless the player is InMercant.
					if (!P.InMercant)
					{
						P.SwipeDown = true;
					}
				}
			}
	}



	public void RightArrowDown()
	{
		if (!P.TransformingGold && !P.Talking && !P.IsDead) {
			P.TouchRight = true;
		}
	}

	/// <summary>
	/// Horizontal speed is zeroed, keeping the vertical part, except while InRollingStone;
	/// TouchRight is cleared either way.
	/// </summary>
	public void RightArrowUP()
	{
		if (!P.InRollingStone) {
			P.Body.velocity = new Vector2 (0, P.Body.velocity.y);
		}
		P.TouchRight = false;
	}

	//LEFT
	public void LeftArrowDown()
	{
		if (!P.TransformingGold && !P.Talking && !P.IsDead) {
			P.TouchLeft = true;
		}
	}

	public void LeftArrowUP()
	{
		if (!P.InRollingStone) {
			P.Body.velocity = new Vector2 (0, P.Body.velocity.y);
		}
		P.TouchLeft = false;
	}


	public void Jump()
	{
		if (!P.DoubleJump && !P.Talking && !P.IsDead) {
			P.TouchJump = true;
		}
	}

	/// <summary>
	/// Each release counts as a jump. For example, going from 1 to 2 clears CanDoubleJump.
	/// </summary>
	public void JumpRelease()
	{
		P.TimePressedJump = 0f;
		P.JumpNumber++;
		P.TouchJump = false;
		P.Jump = false;
		if (P.JumpNumber > 1) {
			P.CanDoubleJump = false;
		}
	}

	public void ChangeWeapon()
	{
		if (!P.Talking && !P.IsGoldenForm) {
			TouchChangeWeapon = true;		
		}
	}

	public void ChangeSpell()
	{
		TouchChangeSpell = true;		
	}

	/// <summary>
	/// Priority order: a chest when ObjectToInteractID is 0, dialog when it is 1, then a cave
	/// entrance, then a real attack. An attack happens only with no interactable or entrance in
	/// range, and weapon 2 also needs NArrow above 0.
	/// </summary>
	public void Attack()
	{
		if (!P.TransformingGold && !P.IsDead) {

			if (ObjectToInteract) {
				
				if (ObjectToInteractID == 0) {
					// A chest counts as unopened while its sprite differs from BauAberto. Opening
					// swaps in that sprite and passes the item to WeaponSpellManager.CollectItem,
					// with type 0 for a weapon and 1 for a spell.
					if (ObjectToInteract.GetComponent<Bau> ().HasWeapon && ObjectToInteract.GetComponent<SpriteRenderer> ().sprite != ObjectToInteract.GetComponent<Bau> ().BauAberto) {
						ObjectToInteract.GetComponent<SpriteRenderer> ().sprite = ObjectToInteract.GetComponent<Bau> ().BauAberto;
						GetComponent<ManagerUI> ().GetBau = true;
						GetComponent<WeaponSpellManager> ().CollectItem (0, ObjectToInteract.GetComponent<Bau> ().WeaponID);
						return;

					} else if (ObjectToInteract.GetComponent<Bau> ().HasSpell && ObjectToInteract.GetComponent<SpriteRenderer> ().sprite != ObjectToInteract.GetComponent<Bau> ().BauAberto) {
						ObjectToInteract.GetComponent<SpriteRenderer> ().sprite = ObjectToInteract.GetComponent<Bau> ().BauAberto;
						GetComponent<ManagerUI> ().GetBau = true;
						GetComponent<WeaponSpellManager> ().CollectItem (1, ObjectToInteract.GetComponent<Bau> ().SpellID);
						return;
					} else if (ObjectToInteract.GetComponent<Bau> ().HasRelic) {
						// For a relic chest, a press while RelicsManager is ReadyToClosePannel
						// closes the panel instead of reopening.
						if (GetComponent<RelicsManager> ().ReadyToClosePannel) {
							GetComponent<RelicsManager> ().ClosePannel (ObjectToInteract);
							return;
						} else {
							if (ObjectToInteract.GetComponent<SpriteRenderer> ().sprite != ObjectToInteract.GetComponent<Bau> ().BauAberto) {
								ObjectToInteract.GetComponent<SpriteRenderer> ().sprite = ObjectToInteract.GetComponent<Bau> ().BauAberto;
								GetComponent<ManagerUI> ().GetBau = true;
								if (ObjectToInteract.GetComponent<Bau> ().HasRelic) {
									print ("coletando...");
									GetComponent<RelicsManager> ().CollectRelic (ObjectToInteract.GetComponent<Bau> ().RelicID, ObjectToInteract.GetComponent<Bau> ().PieceID);
								}
							}
						}
					}
				
				} else if (ObjectToInteractID == 1) {
					ObjectToInteract.GetComponent<BallonTalk> ().NextTalk ();
					return;
				}
			}

			if (CE && !P.Talking) {
				CE.Enter = true;
				print ("ToqueEntrar");
			}	

			if (!CE && !ObjectToInteract && !P.Talking) {
				if (P.AttackID != 2 || P.AttackID == 2 && P.NArrow > 0) {
					P.TouchAttack = true;
				}
			}

		}
	}

	public void ShootFireBall()
	{
		// Casting also needs ManaIndex above 0.
		if (!P.TransformingGold && !P.Talking && !P.IsDead && P.ManaIndex > 0) {
			P.ShootFireBall = true;

		}
	}

	/// <summary>
	/// Starts the gold transformation by resetting TimeTransform. It needs Golden above 0 and no
	/// form or transformation already running.
	/// </summary>
	public void GoldenActivate()
	{
		if(P.Golden > 0 && !P.IsGoldenForm && !P.TransformingGold && !P.Talking && !P.IsDead){
			P.TimeTransform = 0;
			P.TransformingGold = true;

		}
	}

	public void AttackRelease()
	{
		//Nao usado!!
	}

	public void SpellRelease()
	{
		//Nao usado!!
	}
	public void GoldenRelease()
	{
		// Nao usado
	}
}
