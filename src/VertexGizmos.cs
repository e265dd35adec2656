/*
 * Draws a red wire sphere of radius 0.1 at one vertex of the child mesh, chosen by index. It also
 * copies that vertex's world position into vertexPosition so the position can be read in the
 * Inspector.
 */
using UnityEngine;

public class VertexGizmos : MonoBehaviour
{
    public int selectedGizmo;
    public Vector3 vertexPosition;

    private void OnDrawGizmos()
    {
        // selectedGizmo must be a valid index into this vertex array, or the lookups below throw.
        Vector3[] vertices = GetComponentInChildren<MeshFilter>().sharedMesh.vertices;

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.TransformPoint(vertices[selectedGizmo]), 0.1f);
        vertexPosition = transform.TransformPoint(vertices[selectedGizmo]);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
