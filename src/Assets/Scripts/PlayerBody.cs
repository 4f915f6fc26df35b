/*
 * Handles the player's trigger contacts. Outside golden form and its transformation, ice balls
 * freeze the player, enemy attacks cost a life, acid projectiles are destroyed, and entering water
 * switches the player to swimming values. Camera-limit zones set a flag while touching and clear
 * it on exit, whatever the form. Every result is written to the referenced Player, its UI or the
 * main camera's CameraPos.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, since each trigger handler dereferences it.
    /// </summary>
    public Player P;

    bool InPlatform;
    GameObject Platform;
    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (InPlatform)
        {
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!P.IsGoldenForm && !P.TransformingGold)
        {
            if (other.gameObject.name.Contains("IceBall"))
            {
                P.Freezed = true;
            }

            // Damage needs both timers at exactly zero. Writing 0.001 into TimeDamage makes this
            // test false on later frames, so a lingering hitbox costs one life rather than one per
            // physics step, until TimeDamage is back at zero.
            if (other.gameObject.tag == "EnemyAttack" && P.TimeDamage == 0 && P.TimeShockSpell == 0)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                P.Life -= 1;
                P.MUI.ConfigureLife(P.Life);
                P.TimeDamage = 0.001f;
            }

            // These acid balls are removed on any stay frame, even when the damage branch above
            // was skipped.
            if (other.gameObject.name == "AcidBall(Clone)" || other.gameObject.name == "BatAcidBall(Clone)")
            {

                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;

                Destroy(other.gameObject);
            }
        }
        if (other.gameObject.tag == "CameraLimit")
        {
            P.CameraLimit = true;
        }

    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (!P.IsGoldenForm && !P.TransformingGold)
        {
            if (other.gameObject.name.Contains("IceBall"))
            {

                P.Freezed = true;

            }

            if (other.gameObject.tag == "EnemyAttack" && P.TimeDamage == 0 && P.TimeShockSpell == 0)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPos>().ShakeCamera = true;
                P.Life -= 1;
                P.MUI.ConfigureLife(P.Life);
                P.TimeDamage = 0.001f;
                // Only these projectile clones burst and vanish, and only when the hit dealt
                // damage.
                if (other.gameObject.name == "AcidBall(Clone)" ||
                    other.gameObject.name == "BatAcidBall(Clone)" ||
                    other.gameObject.name == "PersecutorBall(Clone)" ||
                    other.gameObject.name == "BeetleBullet(Clone)")
                {

                    Instantiate(Resources.Load("BurstAcidBall") as GameObject, transform.position, new Quaternion(0, 0, Random.value * 180, Random.value * 180));
                    Destroy(other.gameObject);
                }
            }
            if (other.gameObject.tag == "Water")
            {
                P.OxigenCollider.SetActive(true);
                // Halves vertical speed on entry; for example, falling at -8 becomes -4.
                P.Body.velocity = new Vector2(P.Body.velocity.x, P.Body.velocity.y / 2);
                P.BE.gameObject.SetActive(true);
                P.Body.gravityScale = 1;
                P.JumpForce = 0.37f;
                P.InWater = true;
                P.Velocity = 5;
                GameObject go = Instantiate(P.Splash, transform.position, transform.rotation);
                // The splash copy is removed after 0.3 seconds.
                Destroy(go, 0.3f);
            }
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "CameraLimit")
        {
            P.CameraLimit = false;
        }
    }
}
