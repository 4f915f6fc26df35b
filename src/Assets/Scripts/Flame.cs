/*
 * Manages a flame hitbox owned by a FlameEmission or FlameEmiterFBoss: its BoxCollider2D turns on
 * after 0.1 seconds of life, and the flame is returned through ReplaceFlame when its lifetime
 * ends, shortly after touching a Platform, or on contact with Ground or, for FlameEmission,
 * Player, with both timers reset each time.
 */
using UnityEngine;

public class Flame : MonoBehaviour {


    public FlameEmission FE;
    public FlameEmiterFBoss FEFB;
    Animator Anim;

    float TimePlatform = 0f;
    float TimeLife = 0f;
    public float TimeLifeMax;


    void Start() {
        // Zero means not set in the inspector, so lifetime defaults to 1.5 seconds.
        if (TimeLifeMax == 0f) { TimeLifeMax = 1.5f; }
        GetComponent<BoxCollider2D>().enabled = false;

        Anim = GetComponent<Animator>();
        

    }

    void Update() {

        TimeLife += Time.deltaTime;
        if (TimeLife >= 0.1f) {
            GetComponent<BoxCollider2D>().enabled = true;
        }

        if (TimeLife > TimeLifeMax) {
            GetComponent<BoxCollider2D>().enabled = false;

            if (FEFB) {
                FEFB.MakeImpact = false;
                FEFB.ReplaceFlame(gameObject);
            }

            if (FE) {
                FE.MakeImpact = false;
                FE.ReplaceFlame(gameObject);
            }


            TimePlatform = 0f;

            TimeLife = 0f;
        }

        // A nonzero TimePlatform marks platform contact; starting at 0.0001 it delays the return
        // by about 0.015 seconds.
        if (TimePlatform != 0f) {
            TimePlatform += Time.deltaTime;

            if (TimePlatform > 0.015f) {


                if (FEFB) {
                    FEFB.MakeImpact = false;
                    FEFB.ReplaceFlame(gameObject);
                }

                if (FE) {
                    FE.ReplaceFlame(gameObject);
                }



                TimePlatform = 0f;

                TimeLife = 0f;
            }
        }

    }

    void OnTriggerStay2D(Collider2D other) {


        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Ground") {

            // A boss-emitter flame is returned and sets FindGround only on Ground; touching Player
            // just resets timers and disables the collider.
            if (FEFB && other.gameObject.tag == "Ground") {
                FEFB.ReplaceFlame(gameObject);
                FEFB.FindGround = true;
            }

            if (FE) {
                FE.ReplaceFlame(gameObject);
            }



            TimePlatform = 0f;

            TimeLife = 0f;

            GetComponent<BoxCollider2D>().enabled = false;
        }


        if (other.gameObject.tag == "Platform") {


            TimePlatform = 0.0001f;

            TimeLife = 0f;

            GetComponent<BoxCollider2D>().enabled = false;
        }

    }


}
