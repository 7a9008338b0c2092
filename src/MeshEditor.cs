/*
 * Its MeshMerge context-menu entry creates Assets/MeshMerge with Mesh, Material, Perfab and
 * Texture subfolders, skipping any folder that already exists.
 */
using UnityEngine;

public class MeshEditor : MonoBehaviour {
    private const string PATH_MESH = "Mesh";
    private const string PATH_MATERIAL = "Material";
    private const string PATH_PERFAB = "Perfab";
    private const string PATH_TEXTURE = "Texture";
    [ContextMenu("MeshMerge")]
    private void DoMeshMerge() {
        string path = "Assets/MeshMerge";
        CheckPath("Assets", "MeshMerge");
        CheckPath(path, PATH_MESH);
        CheckPath(path, PATH_MATERIAL);
        CheckPath(path, PATH_PERFAB);
        CheckPath(path, PATH_TEXTURE);
    }
    private void CheckPath(string path, string folder) {
        string dir = System.IO.Path.Combine(path, folder);
        // Directory.CreateDirectory also creates missing parent folders and does nothing when the
        // directory exists, so the Exists check only skips a redundant call.
        if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
    }
    public GameObject[] assets;
}
