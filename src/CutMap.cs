using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor tool: creates a count x count grid of empty tiles under the parent and moves each child
/// into the tile containing it.
/// </summary>
public class CutMap : MonoBehaviour {
    public float size = 120;
    public int count = 2;
    [ContextMenu("CutMap")]
    public void DoCut() {
        List<Transform> pool = new List<Transform>();
        int end = Mathf.FloorToInt(count / 2f);

        // Odd counts add one index so the grid stays centred; count 3 gives -1..1, count 2 gives
        // -1..0.
        for (int x = -end; x < end + count % 2; x++) {
            for (int z = -end; z < end + count % 2; z++) {
                GameObject go = new GameObject("Map:" + x + " , " + z);
                go.transform.parent = transform.parent;
                // Even counts shift by half a tile; with size 120 and count 2 the centres are at
                // -30 and 30.
                go.transform.localPosition = Vector3.right * (x + 0.5f - count % 2 * 0.5f) * (size / count) + Vector3.forward * (z + 0.5f - count % 2 * 0.5f) * (size / count);
                pool.Add(go.transform);
            }
        }

        // Takes the first child not yet looked at, since a reparented child leaves the list; a
        // child outside every tile stays put and is passed over.
        for (int i = transform.childCount, kept = 0; i > 0; i--) {
            Transform child = transform.GetChild(kept);
            foreach (Transform tr in pool) {
                if (new Bounds(Vector3.zero, Vector3.one * size / count).Contains(tr.InverseTransformPoint(child.position))) {
                    child.parent = tr;
                    break;
                }
            }
            if (child.parent == transform) kept++;
        }
    }
}
