/*
 * A trigger on a hole that registers overlapping bodies as being eaten. Entering or staying calls
 * SetEatting, which only registers things smaller than the hole, and leaving calls RemoveEatting.
 * Any AFood counts, so other holes are registered too.
 */
using UnityEngine;

public class HoleEattingTrigger : MonoBehaviour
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

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody != null && other.attachedRigidbody.gameObject.activeInHierarchy)
        {
            AFood food = other.attachedRigidbody.GetComponent<AFood>();
            if (food != null && Hole != null)
            {
                Hole.SetEatting(food);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Repeating on stay lets something that was too big on entry be registered once the hole
        // has grown past it.
        if (other.attachedRigidbody != null && other.attachedRigidbody.gameObject.activeInHierarchy)
        {
            AFood food = other.attachedRigidbody.GetComponent<AFood>();
            if (food != null && Hole != null)
            {
                Hole.SetEatting(food);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.attachedRigidbody != null && other.attachedRigidbody.gameObject.activeInHierarchy)
        {
            AFood food = other.attachedRigidbody.GetComponent<AFood>();
            if (food != null && Hole != null)
            {
                Hole.RemoveEatting(food);
            }
        }
    }
}
