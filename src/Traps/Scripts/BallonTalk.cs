/*
 * Runs a speech balloon. Start finds the VersionManager, the text under the first child's first
 * child and the CharTalkA on the same object, loads its lines and hides the balloon. Start also
 * hides the prompt children under the second child that do not match the platform and joystick
 * state. NextTalk steps through the lines and, after the last one, sets EndDialogue on
 * TalkingPrisioner and destroys the balloon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class BallonTalk : MonoBehaviour
{
	#region Variables

	//PUBLIC VARIABLES
	private GameObject[] BtnContinue;

	public TextMeshPro Text;
	private string[] Falas;
	private CharTalkA CTA;
	public int Ntalk;
	public Prisioner TalkingPrisioner;
	public VersionManager VM;


	#endregion

	#region BuiltIn Methods
	/// <summary>
	/// Start is called just once before the first Update frame
	/// </summary>
	private void Start()
	{
		VM = GameObject.Find("VersionManager").GetComponent<VersionManager>();
		Text = gameObject.transform.GetChild(0).GetChild(0).GetComponent<TextMeshPro>();
		CTA = GetComponent<CharTalkA>();
		GetTalks();

		if (VM.PC)
		{
			// On PC, the second child's child 1 is hidden when a joystick is connected and child 0
			// otherwise, and child 2 is always hidden. When PC is false, only child 2 stays.
			if (Input.GetJoystickNames().Length>0)
			{
				gameObject.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
			}
			else
			{
				gameObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			}
			  gameObject.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
		}
		else
		{
			gameObject.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
		}
	}

	void GetTalks()
	{
		Falas = CTA.GetTalk();
		Text.text = Falas[0];
		// The balloon hides itself right after loading, already showing Falas[0] for when it is
		// activated again.
		gameObject.SetActive(false);
	}

	public void NextTalk()
	{
		// Ntalk starts at 0. With three lines, the first two calls show indexes 1 and 2, and the
		// third call ends the dialogue.
		if (Ntalk < Falas.Length-1)
		{
			Ntalk += 1;
			Text.text = Falas[Ntalk];
		}
		else
		{
			TalkingPrisioner.EndDialogue = true;
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update()
	{
	}
	#endregion
}
