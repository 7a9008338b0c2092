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
    private int id;
    int ID {
        get
        {
            // Parsed once from the name object; an ID of 0 is read again each time and never
            // drives a marker.
            if (id == 0)
            {
                id = int.Parse(Name.name);
            }
            return id;
        }
    }

    private void OnBecameVisible()
    {
        if (ID != 0)
        {
            // The marker is shown only while this object is off-screen. The ID indexes the marker
            // list directly, so it must be within the list's range.
            MarkerManager.Instance.Marker[ID].gameObject.SetActive(false);
        }
    }

    private void OnBecameInvisible()
    {
        if (ID != 0)
        {
            MarkerManager.Instance.Marker[ID].gameObject.SetActive(true);
        }
    }
}
