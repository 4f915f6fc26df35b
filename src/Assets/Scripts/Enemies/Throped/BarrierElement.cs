/*
 * A thrown barrier piece is aimed at the player once on spawn, pushed toward them, and destroyed
 * after a set time. A player attack with AttackID 1 can break it early if it is destructible.
 */
using UnityEngine;

public class BarrierElement : MonoBehaviour {

	public GameObject Burst;
	GameObject P;
	public bool IsDestructible;
	public Rigidbody2D Body;
	Quaternion Rotacao;
	Transform RotationCenter;
	public bool IsBig;
	// Use this for initialization
	void Start () {
		Body = GetComponent<Rigidbody2D>();
		RotationCenter=transform.GetChild(0);
		P=GameObject.FindGameObjectWithTag("Player");
		var angle = Mathf.Atan2( P.transform.position.y -transform.position.y ,P.transform.position.x-transform.position.x) * Mathf.Rad2Deg;
		Rotacao = Quaternion.Euler(0f,0f,angle);
		// Slerp clamps t to 1, so at normal frame rates (60 fps gives about 20) the aim snaps
		// straight onto the player.
		RotationCenter.rotation = Quaternion.Slerp(RotationCenter.rotation, Rotacao,1200f*Time.deltaTime);
		// A small piece gets force 600 and its parent lives 2 s; a big one gets 1500 and 4 s.
		if(!IsBig)
		{
		Body.AddForce(RotationCenter.right * 600f);
		Destroy(transform.parent.gameObject,2f);
		}
		else
		{
		Body.AddForce(RotationCenter.right * 1500f);
		Destroy(transform.parent.gameObject,4f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "PlayerAttack"&&P.GetComponent<Player>().AttackID==1&&IsDestructible)
		{
		GetComponent<BoxCollider2D>().enabled=false;
		// Destroy waits until the end of the frame, so the burst below still spawns at this
		// position.
		Destroy(gameObject);
		Instantiate(Burst,transform.position,transform.rotation);
		}
	}
}
