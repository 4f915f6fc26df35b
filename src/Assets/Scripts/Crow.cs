/*
 * Drives a flying enemy that waits until the player enters its trigger, then flies horizontally in
 * the direction given by its x scale while drifting down and then up, and removes itself ten
 * seconds after detection. Frozed is set from outside. While it is true, the crow stops, turns
 * blue, and its Body child is untagged so it no longer counts as an attack. It shakes during the
 * last second and then has all of that restored.
 */
using UnityEngine;
using System;

public class Crow : MonoBehaviour {
    private bool PlayerDetected;
    public bool Death;
    private float Tempo;
    public float VeloX;
    public float VeloY;
    public GameObject Burst;
    [HideInInspector]
    public bool Frozed;
    private float FrozedTime;
    [HideInInspector]
    public float MaxFrozedTime;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;
    // Use this for initialization
    void Start () {
        // Starting at 0.5 makes the first descent last half a second instead of a full one.
        Tempo = 0.5f;
    }
	
	// Update is called once per frame
	void Update () {
		if (Frozed)
        {
            transform.Find("Body").gameObject.tag = "Untagged";
            GetComponent<SpriteRenderer>().material.color = new Color(0F, 0.72f, 1f, 1f);
            GetComponent<Animator>().speed = 0f;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            FrozedTime = FrozedTime + Time.deltaTime;
            if (FrozedTime > (MaxFrozedTime - 1f))
            {
                // Rounding to tenths and multiplying by ten gives a count of tenths whose parity
                // picks the shake side; for example 2.34 s rounds to 2.3, gives 23, is odd and
                // steps right.
                if ((Math.Round(FrozedTime, 1) * 10) %  2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                } else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 1f);
                transform.Find("Body").gameObject.tag = "EnemyAttack";
                GetComponent<Animator>().speed = 1f;
                GetComponent<Rigidbody2D>().velocity = new Vector2(-VeloX * gameObject.transform.localScale.x * Time.fixedDeltaTime, GetComponent<Rigidbody2D>().velocity.y);
                Frozed = false;
            }
        }

        if (PlayerDetected && !Death && !Frozed)
        {

            // A negative x scale flips the direction; with VeloX 100, scale 1 and a fixed step of
            // 0.02 the x velocity is -2.
            GetComponent<Rigidbody2D>().velocity = new Vector2(-VeloX * gameObject.transform.localScale.x * Time.fixedDeltaTime, GetComponent<Rigidbody2D>().velocity.y);
            // Tempo below 1 moves down, above 1 moves up, and past 2 wraps to 0, giving a
            // two-second bob.
            Tempo = Tempo + Time.deltaTime;
            if (Tempo < 1)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -VeloY * Time.fixedDeltaTime);
            }

            if (Tempo > 1)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, VeloY * Time.fixedDeltaTime);
            }

            if (Tempo > 2)
            {
                Tempo = 0;
            }

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Each player entry schedules removal ten seconds later.
            Destroy(gameObject, 10);
            PlayerDetected = true;
        }
    }

}
