/*
 * A trigger on a hole: when a food body leaves it, the owning hole, found in the parents and
 * cached, tests whether the food sank deep enough to swallow.
 */
using UnityEngine;

public class HoleEatTrigger : MonoBehaviour
{
    Hole hole;
    internal Hole Hole
    {
        get
        {
            if (hole == null)
            {
                hole = GetComponentInParent<Hole>();
            }
            return hole;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody != null && other.attachedRigidbody.gameObject.activeInHierarchy)
        {
            Food food = other.attachedRigidbody.GetComponent<Food>();
            if (food != null && Hole != null)
            {
                Hole.CheckEatting(food);
            }
        }
    }
}
