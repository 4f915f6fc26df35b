/*
 * Runs a ground enemy that patrols at Velocity units per second, turning when its floor line casts
 * hit Ground or EnemyWall, and stops for a timed strike when the player is inside its trigger.
 * Update handles freezing, the floor checks, death cleanup and choosing between Walk and Attack.
 * FixedUpdate applies movement and steps the strike through wind-up, hit and recovery using
 * TimeAttack. A strike ends by clearing PlayerPresence, so OnTriggerStay2D must report the player
 * again before the next one.
 */
using System;
using UnityEngine;

public class Hedgehog : MonoBehaviour
{
    public Animator Anim;
    public Rigidbody2D Body;
    private bool GroundA, GroundB, Walk, Attack;
    [HideInInspector] public bool Death;
    /// <summary>
    /// ColliderAttack is the strike hitbox under Sprites; it starts inactive and is enabled only
    /// during the hit phase.
    /// </summary>
    private GameObject Player, ColliderAttack;
    public GameObject Burst;
    private bool PlayerPresence;
    public Transform FloorCheck, FloorCheck2;
    private float TimeAttack;
    private int Direction;
    public int Velocity;

    public AudioClip SoundDeath;
    public AudioClip[] SoundHit;

    [HideInInspector] public bool Frozed;
    private float FrozedTime;
    [HideInInspector] public float MaxFrozedTime;

    // Start is called before the first frame update
    void Start()
    {
        ColliderAttack = transform.Find("Sprites/ColliderAttack").gameObject;
        ColliderAttack.SetActive(false);

        Player = GameObject.FindGameObjectWithTag("Player");
        gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
        Direction = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(Frozed)
        {
            Anim.transform.Find("Body").gameObject.tag = "Untagged";
            Anim.GetComponent<SpriteRenderer>().material.color = new Color(0, 0.72f, 1, 1);
            Walk = false;
            Attack = false;
            // The hitbox is switched off so a freeze during a strike cannot leave it active.
            ColliderAttack.SetActive(false);
            Anim.speed = 0;
            Body.velocity = new Vector2(0, 0);
            FrozedTime += Time.deltaTime;
            // In the last second of the freeze the hedgehog shakes 0.05 left on even tenths of a
            // second and 0.05 right on odd ones.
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
                Anim.transform.Find("Body").gameObject.tag = "EnemyAttack";
                // Thawing resumes patrol and clears TimeAttack, so an interrupted strike starts
                // again from the wind-up.
                Walk = true;
                TimeAttack = 0;
                Anim.speed = 1;
                Frozed = false;
            }
        }

        //Animaciones
        if (Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundA = true;
        }
        else
        {
            GroundA = false;
        }

        if (Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("Ground")) || Physics2D.Linecast(transform.position, FloorCheck2.position, 1 << LayerMask.NameToLayer("EnemyWall")))
        {
            GroundB = true;
        }
        else
        {
            GroundB = false;
        }

        if (Death)
        {
            // LootSpawn is disabled after spawning, so these effects run once; the stop and
            // delayed Destroy below repeat until the object is gone.
            if (gameObject.GetComponent<LootSpawn>().enabled)
            {
                if (Player.GetComponent<Player>().InBattleCounter)
                {

                }
                GameObject.Find("BarEnemy").GetComponent<LifeEnemy>().Monster = null;
                GameObject.Find("BarEnemy").transform.position = new Vector3(1000, 1000, 0);
                Instantiate(Burst, transform.position, transform.rotation);
                gameObject.GetComponent<LootSpawn>().Spawn();
                gameObject.GetComponent<LootSpawn>().enabled = false;

                // A separate object plays the death sound so it outlives the hedgehog's
                // destruction; it removes itself after 2 s.
                GameObject Sound = new GameObject();
                Sound.transform.position = transform.position;
                Sound.AddComponent<AudioSource>();
                Sound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SFXVolume");
                Sound.GetComponent<AudioSource>().PlayOneShot(SoundDeath);
                Destroy(Sound, 2f);
            }
            Walk = false;
            Attack = false;
            Anim.SetLayerWeight(1, 0);
            Anim.SetInteger("Walk", 0);
            Body.velocity = new Vector2(0, 0);
            Destroy(gameObject, 0.25f);
        }

        //Movimientos
        if (!PlayerPresence && !Death && !Frozed)
        {
            Walk = true;
        }

        if (PlayerPresence && TimeAttack == 0 && !Death && !Frozed)
        {
            Walk = false;
            Anim.SetInteger("Animation", 1);
            Attack = true;
            // 0.001 marks the strike as started so this branch won't retrigger; FixedUpdate then
            // sees Attack and advances the timer.
            TimeAttack = 0.001f;
        }
    }

    private void FixedUpdate()
    {
        //Movimientos
        if (Walk)
        {
            Anim.SetInteger("Animation", 1);

            // Velocity is applied before the floor checks update Direction, so a turn only affects
            // speed from the next physics step.
            Body.velocity = new Vector2(1 * Direction * Velocity, Body.velocity.y);

            if (GroundA)
            {
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(-1, 1);
                Direction = 1;
            }

            if (GroundB)
            {
                Direction = -1;
                gameObject.transform.GetChild(0).transform.localScale = new Vector2(1, 1);
            }
        }

        // Time.deltaTime here is the fixed step. Below 0.5 s the strike plays animation 2; from
        // 0.5 to 1.2 s it plays animation 3, with the hitbox on from 0.6 s; at 1.2 s it resets.
        // With a 0.02 s step, the hitbox turns on at step 30 (0.601) and the strike ends at step
        // 60 (1.201).
        if (Attack)
        {
            TimeAttack += Time.deltaTime;
            Body.velocity = new Vector2(0, 0);
            if (TimeAttack < 0.5f)
            {
                Anim.SetInteger("Animation", 2);
            }

            if (TimeAttack >= 0.5f && TimeAttack < 1.2f)
            {
                Anim.SetInteger("Animation", 3);
                if (TimeAttack >= 0.6f)
                {
                    ColliderAttack.SetActive(true);
                }
            }

            if (TimeAttack >= 1.2f)
            {
                Anim.SetInteger("Animation", 0);
                TimeAttack = 0;
                ColliderAttack.SetActive(false);
                Attack = false;
                Walk = true;
                PlayerPresence = false;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Nothing clears this on exit; only the end of a strike does.
            PlayerPresence = true;
        }
    }
}
