/*
 * Fires a fixed pool of flame objects one at a time from StartPoint while Activated is true, with
 * one shot each time about 0.075 s has built up. ReplaceFlame takes a landed flame back: it parks
 * the flame, plays an impact effect, and queues it in the FlamesToReactive ring. Once every pooled
 * flame has been fired fresh, Update refires the queued ones in the order they came back. An
 * emitter with neither side flag set shoots along its own rotation; with FindGround it moves two
 * side emitters (ToLeft/ToRight) to the first impact and switches them on. Switching it off
 * switches them off too.
 */
using UnityEngine;

public class FlameEmiterFBoss : MonoBehaviour {

	public int TypeFlame;
	public GameObject[] Flames;
	public GameObject ImpactEffect;
	Transform StartPoint;
	public GameObject[] FlamesToReactive;
	
	public AudioSource Asource;
	public AudioClip[] FlameSound;
	
	public float TimeLife;
	
	public bool MakeImpact;
	
	public bool Activated;
	public float TimeActivated;
	int k;
	int j;
	int y;
	public bool ToRight;
	public bool ToLeft;
	
	float TimeToRecover;
	
	float TimeBurst;
	
	public GameObject[] FlameEmiterToSides;
	
	public Vector3 PosToEmiterSides;
	
	public bool FindGround;
		
	// Use this for initialization
	void Start () 
	{
	
	StartPoint = transform.Find("StartPoint");
	MakeImpact = true;
	ImpactEffect = transform.Find("ImpactEffect").gameObject;
	ImpactEffect.SetActive(false);
	
	
	
	Flames[0].SetActive(false);
	StartPoint = transform.Find("StartPoint");
	StartPoint.gameObject.SetActive(false);
	// The ring matches the pool size, so both the write index j and the read index y wrap at
	// Flames.Length.
	FlamesToReactive = new GameObject [Flames.Length];
	// Flame types 1 and 2 turn on matching animator layers for their colour variants.
	if(TypeFlame == 1)
		StartPoint.GetComponent<Animator>().SetLayerWeight(1,1f);
		if(TypeFlame == 2)
		StartPoint.GetComponent<Animator>().SetLayerWeight(2,1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		    
	if(Activated)
	
		{
		StartPoint.gameObject.SetActive(true);
		TimeActivated+=Time.deltaTime;
		// With TimeToRecover at zero and TimeActivated reset after each shot, at 60 fps this fires
		// on every fifth frame (5 × 0.0167 = 0.083 > 0.075).
		if(TimeActivated - TimeToRecover> 0.075f)
	
		{
		StartPoint.gameObject.SetActive(true);
		// A null slot means no flame has come back there yet, so the shot is skipped but the timer
		// still resets.
		if(k<Flames.Length)
		{
		Flames[k].SetActive(true);
		Flames[k].transform.localPosition = StartPoint.localPosition;
		SetVelocity(Flames[k]);
		k++;
		}
		else
		if(FlamesToReactive[y] != null)
		{
		SetVelocity(FlamesToReactive[y]);
		FlamesToReactive[y] = null;
		y++;
		if(y>=FlamesToReactive.Length)
		{
		y=0;
		}
		}
		
		
		TimeActivated = 0f;
		}
	
		}
		else
		{
		// Resetting k, y and j makes the next activation start again from the first pooled flame.
		StartPoint.gameObject.SetActive(false);
		TimeActivated = 0f;
		k=0;
		y=0;
		j=0;
		if(!ToLeft&&!ToRight)
	{
	FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated=false;
		FlameEmiterToSides[1].GetComponent<FlameEmiterFBoss>().Activated=false;
	}
		}
		
		}
		
	void SetVelocity(GameObject F)
	{
	      
		// A TimeLife of zero keeps the flame's own TimeLifeMax.
		if(TimeLife!=0f)
		{ 
		F.GetComponent<Flame>().TimeLifeMax = TimeLife;
		}
		F.SetActive(true);
		// Random start points between 0 and 0.5 keep flames out of animation sync.
		F.GetComponent<Animator>().Play("NormalFlame",1,Random.Range(0f,0.5f));
		F.GetComponent<Animator>().Play("PurpleFlame",0,Random.Range(0f,0.5f));
		F.transform.localRotation = StartPoint.localRotation;
		
		if(TypeFlame == 0)
		F.GetComponent<Animator>().SetLayerWeight(1,0f);
	
		if(TypeFlame == 1)
		F.GetComponent<Animator>().SetLayerWeight(1,1f);
	
		if(TypeFlame == 2)
		{
		F.GetComponent<Animator>().Play("FlameRed",2,Random.Range(0f,0.5f));

		F.GetComponent<Animator>().SetLayerWeight(2,1f);
		}
		// Velocity is cleared first so motion from the last flight does not carry over.
		// Random.Range(0,2) on ints gives a vertical speed of 0 or 1.
		F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
		if(ToLeft)
		F.GetComponent<Rigidbody2D>().velocity = new Vector2(-20f,Random.Range(0,2));
		if(ToRight)
		F.GetComponent<Rigidbody2D>().velocity = new Vector2(20f,Random.Range(0,2));
			if(!ToRight&&!ToLeft)
		F.GetComponent<Rigidbody2D>().AddForce(F.transform.right * 800f );
				F.GetComponent<Flame>().FEFB = this;
				
		// Unparenting lets the flame fly in world space, apart from the emitter.
		F.transform.parent = null;
}
	public void ReplaceFlame(GameObject F)
	{
	// Checking that side emitter 0 is not yet active keeps later impacts from moving the running
	// side emitters.
	if(FindGround&&!ToRight&&!ToLeft&&!FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated)
	{
	PosToEmiterSides = new Vector3(F.transform.position.x,F.transform.position.y+1,0f);
	FlameEmiterToSides[0].transform.position = PosToEmiterSides;
	FlameEmiterToSides[0].GetComponent<FlameEmiterFBoss>().Activated=true;

	FlameEmiterToSides[1].transform.position = PosToEmiterSides;
	FlameEmiterToSides[1].GetComponent<FlameEmiterFBoss>().Activated=true;
	}
		F.transform.parent = gameObject.transform;
		F.GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);
		FlamesToReactive[j] = F;
		j++;
		if(j>=Flames.Length)
		{
		j=0;
		}
		TimeBurst = 0.001f;
		ImpactEffect.transform.localPosition = F.transform.localPosition;
		ImpactEffect.transform.eulerAngles = new Vector3(0f,0f,Random.Range(0,360));
		MakeImpact=true;
		if(TypeFlame == 1)
		ImpactEffect.GetComponent<Animator>().SetLayerWeight(1,1f);
		else
		ImpactEffect.GetComponent<Animator>().SetLayerWeight(1,0f);
		// The flame is parked within ±0.3 of StartPoint and stays inactive until it is refired.
		F.transform.localPosition = new Vector3(StartPoint.localPosition.x + Random.Range(-0.3f,0.3f), StartPoint.localPosition.y + Random.Range(-0.3f,0.3f),StartPoint.localPosition.z);
		F.SetActive(false);

	}
	
	
}
