/*
 * Keeps one on-screen pointer per AI hole, rebuilt by Creat from the UI/Pointer resource under
 * this object.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 方向指示器管理
/// </summary>
public class MarkerManager : MonoBehaviour
{

    private static MarkerManager _instance;

    internal static MarkerManager Instance { get { return _instance; } }


    internal List<GameObject> Marker = new List<GameObject>();

    void Awake()
    {
        if (_instance == null) _instance = this;
    }

    internal void Creat(List<AIHole> enemys)
    {
        // Old markers are destroyed and dropped first, so the list holds only this call's markers,
        // each named after its AI hole.
        while (Marker.Count>0)
        {
            Destory(Marker[0]);
            Marker.RemoveAt(0);
        }
		GameObject marker;
        // If the prefab fails to load, the list stays empty.
        GameObject markerPrefab = Resources.Load<GameObject>("UI/Pointer");
		if (markerPrefab != null) {
			for (int i = 0; i < enemys.Count; i++) {
				marker = Instantiate (markerPrefab, transform);
				marker.name = enemys[i].name;
				Marker.Add (marker);

			}
		}
    }

    internal void Destory(GameObject entity) {
        Destroy(entity);
    }
    internal void DestoryAll()
    {
        foreach (var item in Marker)
        {
            Destroy(item);
        }

    }
}
