using UnityEngine;

public class GroundFlame : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	GetComponent<Rigidbody2D>().velocity = new Vector2(0f,-20f);
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
		void OnTriggerStay2D(Collider2D other)
	{
	if(other.gameObject.tag == "Ground")
	{
	GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
	transform.GetChild(0).gameObject.SetActive(true);
	transform.GetChild(1).gameObject.SetActive(true);
	}
	}
}
