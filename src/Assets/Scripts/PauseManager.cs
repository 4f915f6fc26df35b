/*
 * Runs a pause menu and its volume-options sub-panel, with keyboard control on PC and UI buttons
 * otherwise. Start finds the menu, its four buttons and the two sliders by scene path, hides both
 * panels and sets the sliders from PlayerPrefsManager. Update acts as a small state machine over
 * InPause and InOptions. Return or Escape opens the menu through AcessMenu, the arrows move a
 * marker across Btns, and Return runs the highlighted action. In options, the arrows pick and step
 * a slider, and Escape or the touch-back flag saves the volumes to PlayerPrefs and leaves.
 * PressControl is cleared each frame and set by the first handler that takes a key, so one press
 * cannot both open and act on the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PauseManager : MonoBehaviour {

	[HideInInspector]
	public GameObject PauseMenu;      // The pause menu.
	public GameObject PannelOptions;

	[HideInInspector]
	public  Button BtnReturn;

	[HideInInspector]
	public  Button BtnOptions;

	[HideInInspector]
	public  Button BtnMainMenu;

	[HideInInspector]
	public  Button BtnRestart;

	/// <summary>
	/// InPause and InOptions track which menu layer is open; TouchBackOption is raised by
	/// BackOptionsMobile and handled by the next Update like Escape.
	/// </summary>
	bool InPause,InOptions,TouchBackOption;
	/// <summary>
	/// 0 selects the music slider and 1 the sound-effects slider; Update keeps it within 0..1.
	/// </summary>
	public int OptionParameter;
	bool PressControl;

	/// <summary>
	/// Index into Btns of the highlighted entry: 0 Return, 1 Options, 2 Restart, 3 MainMenu; the
	/// arrow handling keeps it within 0..3.
	/// </summary>
	public int PauseOption;
	public GameObject OptionMarkObj;
	public GameObject[] Btns;
	/// <summary>
	/// Copied from VersionManager in Start; it gates all keyboard control and whether the button
	/// graphics are hidden.
	/// </summary>
	bool PC;

	public ManagerUI MUI;
	Slider MusicSlider,SfxSlider;

	public CameraPos Cam;

    void Start()
    {
		// Each of these objects must exist under exactly these names and paths, since GetComponent
		// is called directly on the lookup result.
		PC = GameObject.Find ("VersionManager").GetComponent<VersionManager> ().PC;
		Cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraPos>();
		PauseMenu = GameObject.Find ("Canvas/PannelPause");
		BtnReturn = GameObject.Find ("Canvas/PannelPause/Background/BtnReturn").GetComponent<Button>();
		BtnOptions = GameObject.Find ("Canvas/PannelPause/Background/BtnOptions").GetComponent<Button>();
		BtnMainMenu = GameObject.Find ("Canvas/PannelPause/Background/BtnMainMenu").GetComponent<Button>();
		BtnRestart = GameObject.Find ("Canvas/PannelPause/Background/BtnRestart").GetComponent<Button>();
		// The sliders below are still reachable while PannelOptions is inactive, because
		// Transform.Find also searches inactive children.
		PauseMenu.SetActive(false);
		PannelOptions.SetActive (false);
		MusicSlider = PannelOptions.transform.Find ("MusicSlider").GetComponent<Slider> ();
		SfxSlider = PannelOptions.transform.Find ("SoundFxSlider").GetComponent<Slider> ();

		// Falls back to a ManagerUI on this object; the slider setup below needs it and its
		// PlayerPrefsManager.
		if(!MUI)
		{
			MUI = GetComponent<ManagerUI>();
		}

		MusicSlider.value = MUI.GetComponent<PlayerPrefsManager>().MusicVolume;
		SfxSlider.value = MUI.GetComponent<PlayerPrefsManager>().SFXVolume;
	}

    void Update()
    {
		PressControl = false;
		// Opening needs PC, no menu already open, Player.InMercant false and the level not
		// completed.
		if ((Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)) && !InPause && !GameObject.Find ("Player").GetComponent<Player> ().InMercant && PC && !MUI.LevelCompleted) {
			PressControl = true;
			AcessMenu ();
		}

		if (InPause && !InOptions) {
			// PressControl keeps the Escape that opened the menu in the block above from closing
			// it in the same frame.
			if (Input.GetKeyDown (KeyCode.Escape) && InPause && !PressControl && PC) {
				PressControl = true;
				Return ();
			}

			if (Input.GetKeyDown (KeyCode.DownArrow) && PC) {
				MUI.PlaySound (0);
				// At PauseOption 3, a Down press still plays the sound but leaves the value at 3,
				// and the marker is snapped back onto Btns[3].
				if (PauseOption < 3) {
					PauseOption++;
				}
				OptionMarkObj.GetComponent<RectTransform> ().localPosition = Btns [PauseOption].GetComponent<RectTransform> ().localPosition;
			}
			if (Input.GetKeyDown (KeyCode.UpArrow) && PC) {
				MUI.PlaySound (0);
				if (PauseOption > 0) {
					PauseOption--;
				}
				OptionMarkObj.GetComponent<RectTransform> ().localPosition = Btns [PauseOption].GetComponent<RectTransform> ().localPosition;
			}

			// Without the PressControl check, the Return that opened the menu would also fire
			// option 0 and close it again.
			if (Input.GetKeyDown (KeyCode.Return) && !PressControl && PC) {
				PressControl = true;
				if (PauseOption == 0) {
					Return ();
				}
				if (PauseOption == 1) {
					Options ();
				}
				if (PauseOption == 2) {
					Restart ();
				}
				if (PauseOption == 3) {
					MainMenu ();
				}
			}
		}

		if (InOptions) {
			// Leaving options saves both slider values to PlayerPrefs before the panel is hidden.
			if (Input.GetKeyDown (KeyCode.Escape) || TouchBackOption) {
				if (InPause && !PressControl) {
					MUI.PlaySound (1);
					InOptions = false;
					PlayerPrefs.SetFloat ("MusicVolume", MusicSlider.value);
					PlayerPrefs.SetFloat ("SFXVolume", SfxSlider.value);
					PressControl = true;
                    BackToPauseMenu ();
				}
			}
			// Moving the selection repositions SelectObj to the y of the chosen slider.
			if (Input.GetKeyDown (KeyCode.UpArrow) && OptionParameter > 0) {
				MUI.PlaySound (0);
				OptionParameter --;
				PressControl = true;
				PannelOptions.transform.Find ("SelectObj").GetComponent<RectTransform> ().localPosition = new Vector3 (0, MusicSlider.GetComponent<RectTransform> ().localPosition.y, 0);
			}
			if (Input.GetKeyDown (KeyCode.DownArrow) && OptionParameter < 1) {
				MUI.PlaySound (0);
				OptionParameter ++;
				PressControl = true;
				PannelOptions.transform.Find ("SelectObj").GetComponent<RectTransform> ().localPosition = new Vector3 (0, SfxSlider.GetComponent<RectTransform> ().localPosition.y, 0);
			}
			if (OptionParameter == 0) {
				if (Input.GetKeyDown (KeyCode.LeftArrow)) {
					MUI.PlaySound (0);
					PressControl = true;
					// Each step is 0.1; the Slider clamps the result to its own min and max.
					MusicSlider.value -= 0.1f;
				}

				if (Input.GetKeyDown (KeyCode.RightArrow)) {
					MUI.PlaySound (0);
					PressControl = true;
					MusicSlider.value += 0.1f;
				}
			}

			if (OptionParameter == 1) {
				if (Input.GetKeyDown (KeyCode.LeftArrow)) {
					MUI.PlaySound (0);
					PressControl = true;
					SfxSlider.value -= 0.1f;
				}

				if (Input.GetKeyDown (KeyCode.RightArrow)) {
					MUI.PlaySound (0);
					PressControl = true;
					SfxSlider.value += 0.1f;

				}
			}



		}
	}

	/// <summary>
	/// Resets the highlight to Btns[0] and sets InPause. On PC it also hides the buttons' images
	/// and click handling, so only the marker shows. Time stops only if the scene's camera reports
	/// IsDead false. InPause is set before that check, so it is true even when the menu stays
	/// hidden.
	/// </summary>
	public void AcessMenu()
	{
		MUI.PlaySound (1);
		if (PC) {
			BtnReturn.GetComponent<Button> ().enabled = false;
			BtnReturn.GetComponent<Image> ().enabled = false;
			BtnOptions.GetComponent<Button> ().enabled = false;
			BtnOptions.GetComponent<Image> ().enabled = false;
			BtnMainMenu.GetComponent<Button> ().enabled = false;
			BtnMainMenu.GetComponent<Image> ().enabled = false;
			BtnRestart.GetComponent<Button> ().enabled = false;
			BtnRestart.GetComponent<Image> ().enabled = false;
		}
		PauseOption = 0;
		if (PC) {
			OptionMarkObj.gameObject.SetActive (true);
		} else {
			OptionMarkObj.gameObject.SetActive (false);
		}
		InPause = true;
		OptionMarkObj.GetComponent<RectTransform> ().localPosition = Btns [0].GetComponent<RectTransform> ().localPosition;

		// The scene name picks the camera to check: names containing Level_A or BossA use "Main
		// Camera", B uses "Main CameraMountain", C uses "Main CameraFortress". A name matching
		// none leaves time running and the menu hidden.
		if (SceneManager.GetActiveScene ().name.Contains ("Level_A") || SceneManager.GetActiveScene ().name.Contains ("BossA")) {
			print ("paused");
			if (!GameObject.Find ("Main Camera").GetComponent<CameraPos> ().IsDead) {
				Time.timeScale = 0f;
				PauseMenu.SetActive (true);
			}
		}

		if (SceneManager.GetActiveScene ().name.Contains ("Level_B") || SceneManager.GetActiveScene ().name.Contains ("BossB")) {
			
			if (!GameObject.Find ("Main CameraMountain").GetComponent<CameraPos> ().IsDead) {
				Time.timeScale = 0;
				PauseMenu.SetActive (true);
			}
		}
		if (SceneManager.GetActiveScene ().name.Contains ("Level_C") || SceneManager.GetActiveScene ().name.Contains ("BossC")) {

			if (!GameObject.Find ("Main CameraFortress").GetComponent<CameraPos> ().IsDead) {
				Time.timeScale = 0;
				PauseMenu.SetActive (true);

			}
		}
	}

	/// <summary>
	/// Restores normal time, hides the menu and applies the stored music volume to the camera's
	/// AudioSource.
	/// </summary>
	public void Return()
	{
		MUI.PlaySound(1);
		Time.timeScale = 1f;
		PauseMenu.SetActive(false);
		InPause = false;
		Cam.ASource.volume = PlayerPrefs.GetFloat ("MusicVolume");
	}

	/// <summary>
	/// Clearing TouchBackOption here makes one touch on Back act only once.
	/// </summary>
	public void BackToPauseMenu()
	{
		MUI.PlaySound(2);
		InOptions = false;
		PannelOptions.SetActive(false);
		TouchBackOption = false;
	}

	/// <summary>
	/// On PC the touch Back button is hidden. The sliders are reloaded from PlayerPrefs, and the
	/// selection starts on music.
	/// </summary>
	public void Options()
	{
		MUI.PlaySound(1);
		if (PC) {
			PannelOptions.transform.Find ("Back").gameObject.SetActive (false);
		}
		SfxSlider.value = PlayerPrefs.GetFloat ("SFXVolume");
		MusicSlider.value = PlayerPrefs.GetFloat ("MusicVolume");
		PannelOptions.transform.Find ("SelectObj").GetComponent<RectTransform> ().localPosition = new Vector3 (0, MusicSlider.GetComponent<RectTransform> ().localPosition.y, 0);

		InOptions = true;
		OptionParameter = 0;
		PannelOptions.SetActive(true);
	}

	/// <summary>
	/// Time scale is restored before loading. The current scene name is passed to
	/// LoadingObject.NextLevel, and LoadingScene then takes over.
	/// </summary>
	public void Restart()
	{
		MUI.PlaySound(1);
		print ("restart");
		Time.timeScale = 1f;
		PauseMenu.SetActive(false);
		InPause = false;
		GameObject.Find ("LoadingObject").GetComponent<LoadingObject> ().NextLevel = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene ("LoadingScene");
	}

	/// <summary>
	/// Resets CheckPoint to 0 and stores the Canvas ManagerUI coin count before going to "Menu" by
	/// way of LoadingScene.
	/// </summary>
	public void MainMenu()
	{
		PlayerPrefs.SetInt ("CheckPoint", 0);
		MUI.PlaySound (1);
		PlayerPrefs.SetInt ("Coins", GameObject.Find ("Canvas").GetComponent<ManagerUI> ().Coins);
		Time.timeScale = 1;
		GameObject.Find ("LoadingObject").GetComponent<LoadingObject> ().NextLevel = "Menu";
		SceneManager.LoadScene ("LoadingScene");
	}

	/// <summary>
	/// Only raises the flag; the next Update does the actual leaving and saving.
	/// </summary>
	public void BackOptionsMobile()
	{
		TouchBackOption = true;

	}

	/// <summary>
	/// Applies the music slider live, taking the camera's AudioSource first if none is set.
	/// </summary>
	public void SetMusicVolume()
	{
		if(!Cam.ASource){
			Cam.ASource = Cam.GetComponent<AudioSource>();
		}
		Cam.ASource.volume = MusicSlider.value;
	}


}
