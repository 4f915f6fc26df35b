/*
 * Shows a hidden sprite while an object tagged Player stays in this object's trigger, and while it
 * is shown bobs the first child up and down around its starting local height. Hiding the sprite
 * freezes the child wherever it stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallonAnim : MonoBehaviour
{
	#region Variables

	private GameObject Ballon;
	/// <summary>
	/// 1 moves the child up and 0 moves it down; FixedUpdate flips it once the child passes half a
	/// unit above or below YStart.
	/// </summary>
	private int Direction;
	private float YStart;

	private bool PlayerPresence;
	private SpriteRenderer SR;

	#endregion

	#region BuiltIn Methods
	/// <summary>
	/// Start is called just once before the first Update frame
	/// </summary>
	private void Start()
	{
		Ballon = transform.GetChild(0).gameObject;
		YStart = Ballon.transform.localPosition.y;
		SR = GetComponentInChildren<SpriteRenderer>();
		SR.enabled = false;
		Direction = 1;
	}
	private void FixedUpdate()
	{
		if (SR.enabled)
		{
			if (Direction == 1)
			{
				Ballon.transform.localPosition = new Vector3(Ballon.transform.localPosition.x, Ballon.transform.localPosition.y + Time.deltaTime * 2, 0);
				if (Ballon.transform.localPosition.y > YStart + 0.5f)
				{
					Direction = 0;
				}
			}
			// This check follows the upward one, so a flip to 0 moves the child back down within
			// the same step.
			if (Direction == 0)
			{
				Ballon.transform.localPosition = new Vector3(Ballon.transform.localPosition.x, Ballon.transform.localPosition.y - Time.deltaTime * 2, 0);
				if (Ballon.transform.localPosition.y < YStart - 0.5f)
				{
					Direction = 1;
				}
			}
		}
	}
	#endregion

	#region Methods
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			SR.enabled = true;
		}
	}
	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			SR.enabled = false;
		}
	}
	#endregion
}
