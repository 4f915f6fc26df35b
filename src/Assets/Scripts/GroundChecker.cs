/*
 * Each frame, sets InGround when a Ground-layer line cast to the child named GroundChecker hits,
 * or when InGroundTrigger is set.
 */
using UnityEngine;

public partial class GroundChecker : MonoBehaviour
{
    public bool InGround;
    bool InGroundTrigger;

    void Update()
    {
        if (Physics2D.Linecast(transform.position, transform.Find("GroundChecker").position, 1 << LayerMask.NameToLayer("Ground")) || InGroundTrigger)
        {
            InGround = true;
        }
        else
        {
            InGround = false;
        }

    }
}
