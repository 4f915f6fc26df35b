/*
 * Moves a flying enemy by setting Rigidbody2D velocity each frame. Within 20 units of the player
 * it heads toward them at 1.5 units per second on each axis; farther away it heads back toward the
 * position recorded in Start. Update handles freezing, then death cleanup, then steering, and the
 * sprite flips to face the player while alive. Approximate starts true and is cleared on death, so
 * it both allows steering and makes the death effects run once.
 */
using System;
using UnityEngine;

public class GreenSkull : MonoBehaviour
{
    public GameObject Burst;

    private GameObject Player;
    private bool Approximate;
    [HideInInspector] public bool Death;

    private Rigidbody2D Body;
    private Animator Anim;
    private int Direction;
    /// <summary>
    /// Spawn position, captured once in Start and used as the return target.
    /// </summary>
    private Vector3 OriginalPositoion;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    [HideInInspector] public bool Frozed;
    private float FrozedTime;
    [HideInInspector] public float MaxFrozedTime;

    // Start is called before the first frame update
    void Start()
    {
        Direction = 1;
        Approximate = true;
        Body = GetComponent<Rigidbody2D>();
        Player = GameObject.Find("Player");
        Anim = GetComponentInChildren<Animator>();
        OriginalPositoion = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // In the last second of the freeze the skull shakes: 0.05 left when the time in tenths
            // is even, 0.05 right when odd.
            if (FrozedTime > MaxFrozedTime - 1)
            {
                if (Math.Round(FrozedTime, 1) * 10 % 2 == 0)
                {
                    transform.position = new Vector3(transform.position.x - 0.05f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x + 0.05f, transform.position.y, transform.position.z);
                }
            }
            if (FrozedTime > MaxFrozedTime)
            {
                FrozedTime = 0;
                Anim.GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, 1);
                // Restoring the tag lets the body count as an EnemyAttack hitbox again.
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                Anim.speed = 1;
                Frozed = false;
            }
        }

        if(Death)
        {
            // Only the first dead frame gets here, since Approximate is cleared just below; the
            // velocity reset and delayed Destroy repeat until the object is gone.
            if(Approximate)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {

                }
                Approximate = false;
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);
                gameObject.GetComponent<LootSpawn>().Spawn();

                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2f);
            }
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }

        // Skips steering when there is no Player object.
        if (!Death && Player != null && !Frozed)
        {
            if (Player.transform.position.x > gameObject.transform.position.x)
            {
                transform.Find("Sprites").transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                transform.Find("Sprites").transform.localScale = new Vector3(1, 1, 1);
            }

            // Distance is measured in 3D, including z; exactly 20 units falls to the return
            // branch.
            if (Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) < 20)
            {
                ApproximateFunction();
            }

            if(Approximate && Vector3.Distance(gameObject.transform.position, Player.transform.position) >= 20)
            {
                GoToOriginalLocation();
            }
        }
    }

    /// <summary>
    /// Horizontally it moves left unless the player is more than 0.1 units to the right, so player
    /// x 5.05 against skull x 5.0 still moves left. Vertically it moves down when above the player,
    /// up when below, and stops only when the y values are equal.
    /// </summary>
    private void ApproximateFunction()
    {
        //X
        if (Player.transform.position.x < gameObject.transform.position.x + 0.1f)
        {
            Body.velocity = new Vector2(-1.5f, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(1.5f, Body.velocity.y);
        }

        //Y
        if (gameObject.transform.position.y > Player.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -1.5f);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 0);
        }

        if (gameObject.transform.position.y < Player.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, 1.5f);
        }
    }

    /// <summary>
    /// Each axis always gets ±1.5 and never zero, so at the origin the skull keeps stepping past
    /// it; equal x moves left and equal y moves up.
    /// </summary>
    void GoToOriginalLocation()
    {
        //X
        if (OriginalPositoion.x > gameObject.transform.position.x)
        {
            Body.velocity = new Vector2(1.5f, Body.velocity.y);
        }
        else
        {
            Body.velocity = new Vector2(-1.5f, Body.velocity.y);
        }

        //Y
        if (OriginalPositoion.y < gameObject.transform.position.y)
        {
            Body.velocity = new Vector2(Body.velocity.x, -1.5f);
        }
        else
        {
            Body.velocity = new Vector2(Body.velocity.x, 1.5f);
        }
    }
}
