/*
 * Drives a press: a child Rigidbody2D moves vertically once a Player-tagged collider stays in this
 * trigger, downward unless Inverted, and stops when two marker transforms get within 0.2 units of
 * each other.
 */
using UnityEngine;

public class Presser : MonoBehaviour
{
    public float Velocity;
    public Rigidbody2D Body2D;
    public bool Active;
    public bool Inverted;
    public Transform LimitPoint,MaxLimitPoint;

    public BoxCollider2D Sensor;

    private void Start()
    {
        Body2D = transform.GetChild(0).GetComponent<Rigidbody2D>();
        // A Velocity left at zero in the Inspector falls back to 0.5 units per second.
        if (Velocity == 0)
        {
            Velocity = 0.5f;
        }
    }

    private void Update()
    {
        if (Active)
        {
            if (Inverted)
            {
                Body2D.velocity = new Vector2(0, Velocity);
            }
            else
            {
                Body2D.velocity = new Vector2(0, -Velocity);
            }


            if (Vector3.Distance(LimitPoint.position, MaxLimitPoint.position) < 0.2f)
            {
                // Stopping clears velocity, makes the body kinematic and disables this component,
                // so Update no longer runs and the press stays where it is.
                Active = false;
                Body2D.velocity = new Vector2(0, 0);
                Body2D.isKinematic = true;
                enabled = false;
            }
        }
    }
    void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {
            Active = true;

        }

    }
}
