/*
 * A trigger zone that destroys any overlapping object whose name contains RollingStone.
 */
using UnityEngine;

public class DestroyerStones : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("RollingStone"))
        {
            Destroy(other.gameObject);
        }
    }
}
