/*
 * Moves the child AxeCenter by rewriting its z angle every frame. With Limited set, Update
 * interpolates the angle between about 1 and 179.5 degrees along Curve, driven by Timer. The
 * direction value i flips at either end, which resets Timer and re-arms a one-shot whoosh that
 * plays only while the child sprite is visible. Without Limited, AxeCenter spins continuously at
 * VelocityOfUnlimited degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Axe : MonoBehaviour
{
	#region Variables

	//PUBLIC VARIABLES
	GameObject AxeCenter;
	public float VelocityOfUnlimited;
	public float Acceleration;

	public bool Limited;
	private bool PlayedSound;

	/// <summary>
	/// Swing direction: 1 rises toward 179.5, -1 falls toward 0.5, and 0 leaves the angle alone
	/// until it sits at an end.
	/// </summary>
	public int i;
	public AnimationCurve Curve;
	public float Timer; //0 a 1
	public float Velocity; //Duração da viagem


	public AudioClip WooshSound;
	#endregion


	#region BuiltIn Methods
	/// <summary>
	/// Start is called just once before the first Update frame
	/// </summary>
	private void Start()
	{
		// Any Velocity of 5 or less is replaced by 7.5.
		if (Velocity <= 5) { Velocity = 7.5f; }
		AxeCenter = gameObject.transform.Find("AxeCenter").gameObject;
		i = 0;
		// An unlimited axe with no speed set defaults to 90 degrees per second.
		if (VelocityOfUnlimited == 0 && !Limited) { VelocityOfUnlimited = 90; }
		// i starts at 0, so neither swing branch runs until an end check flips it. An exact 0
		// becomes 1, which passes the <= 1 check, and an exact 180 becomes 179.5, which passes the
		// >= 179 check.
		if (AxeCenter.transform.eulerAngles.z == 0) { AxeCenter.transform.eulerAngles = new Vector3(0, 0, 1); }
		if (AxeCenter.transform.eulerAngles.z == 180) { AxeCenter.transform.eulerAngles = new Vector3(0, 0, 179.5f); }

	}
	private void Update()
	{
		if (Limited) {

			// With Velocity 7.5, Timer grows by 0.075 per second and reaches 1 after about 13.3
			// seconds.
			Timer += Time.deltaTime*(Velocity/100);
			
			if (i == 1)
			{
				if (gameObject.GetComponentInChildren<SpriteRenderer>().isVisible)
				{
					// The whoosh plays once per rising swing, when the angle passes 60 degrees, at
					// the SFXVolume stored in PlayerPrefs.
					if (AxeCenter.transform.eulerAngles.z > 60 && !PlayedSound)
					{
						GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
						GetComponent<AudioSource>().PlayOneShot(WooshSound);
						PlayedSound = true;
					}
				}
				AxeCenter.transform.eulerAngles = Vector3.Lerp(new Vector3(0, 0, 1), new Vector3(0, 0, 179.5f), Curve.Evaluate(Timer));
			}
			if(i == -1)
			{
				
				if (gameObject.GetComponentInChildren<SpriteRenderer>().isVisible)
				{
					if (AxeCenter.transform.eulerAngles.z < 120 && !PlayedSound)
					{
						GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
						GetComponent<AudioSource>().PlayOneShot(WooshSound);
						PlayedSound = true;
					}
				}
				// The falling swing ends at 0.5, so the <= 1 check below flips the direction back
				// to rising.
				AxeCenter.transform.eulerAngles= Vector3.Lerp(new Vector3(0, 0, 179), new Vector3(0, 0, 0.5f), Curve.Evaluate(Timer));
			}
			// Reaching either end clears PlayedSound and Timer, so each new swing starts its curve
			// from 0 and can play its sound again.
			if (AxeCenter.transform.eulerAngles.z <= 1)
			{
				PlayedSound = false;
				Timer = 0;
				i = 1;
			}
			if(AxeCenter.transform.eulerAngles.z >= 179)
			{
				PlayedSound = false;
				Timer = 0;
				i = -1;
			}
		}
		if (!Limited)
		{
			// Unity returns eulerAngles.z within 0 to 360, so the angle wraps instead of growing
			// without bound.
			AxeCenter.transform.eulerAngles = new Vector3(0, 0, AxeCenter.transform.eulerAngles.z + VelocityOfUnlimited*Time.deltaTime);
		}
	}
	#endregion
}
