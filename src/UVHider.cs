/*
 * Every frame, sets the w component of UV channel 0 for each vertex: 0 when the vertex's world
 * position lies inside bc's bounds and 1 otherwise, then writes the UVs back to the mesh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UVHider : MonoBehaviour
{
    public BoxCollider bc;
    int tck;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        hideUVs();
    }

    /// <summary>
    /// Inclusive, axis-aligned test against bc's world-space bounds; each hit increments tck.
    /// </summary>
    private bool inBox(Vector3 pos) {
        if (pos.x <= bc.bounds.max.x) {
            if (pos.x >= bc.bounds.min.x) {
                if (pos.y <= bc.bounds.max.y) {
                    if (pos.y >= bc.bounds.min.y) {
                        if (pos.z <= bc.bounds.max.z) {
                            if (pos.z >= bc.bounds.min.z) {
                                tck++;
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    private void hideUVs() {
        // A Vector4 list keeps all four UV components, so the w flag can be stored.
        List<Vector4> uvs = new List<Vector4>();
        tck = 0;

        // Reading the mesh property gives this object its own mesh instance, so the shared asset
        // is left unchanged.
        GetComponent<MeshFilter>().mesh.GetUVs(0, uvs);

        Vector3[] verts = GetComponent<MeshFilter>().mesh.vertices;

        Debug.Log("VERTX: " + verts.Length + " :: uvs: " + uvs.Count);

        int idx = 0;
        foreach (Vector4 v in uvs.ToArray()) {
            Vector4 vv = v;

            // Vertices and UVs are paired by index, so verts needs at least as many entries as
            // uvs.
            if (inBox(transform.TransformPoint(verts[idx]))) {
                vv.w = 0;
            }
            else {
                vv.w = 1;
            }

            uvs[idx] = vv;
            idx++;
        }

        GetComponent<MeshFilter>().mesh.SetUVs(0, uvs);
        Debug.Log("# of verts: " + tck);
    }
}
