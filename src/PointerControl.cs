using UnityEngine;
using System.Security.Cryptography;

internal class Porinter : Hole
{
    public void DE()
    {
        DestroyEntity();
    }
}

/// <summary>
/// 物体的可视与不可视检查
/// </summary>
public class VisibleOrInvisible : MonoBehaviour {

    [SerializeField]
    GameObject Name;
    int ID {
        get
        {
            // Parsed from the name object each time, since a pooled hole is renamed when reused.
            return int.Parse(Name.name);
        }
    }

    private void OnBecameVisible()
    {
        // Only an AI hole has a marker; the player's hole has none.
        if (Name.GetComponent<AIHole>() != null)
        {
            // The marker is shown only while this object is off-screen. The ID indexes the marker
            // list directly, so it must be within the list's range.
            MarkerManager.Instance.Marker[ID].gameObject.SetActive(false);
        }
    }

    private void OnBecameInvisible()
    {
        if (Name.GetComponent<AIHole>() != null)
        {
            MarkerManager.Instance.Marker[ID].gameObject.SetActive(true);
        }
    }
}
