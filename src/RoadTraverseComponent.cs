/*
 * Draws an editor-only fan of rays at a road piece so it can be seen in the Scene view: white when
 * no neighbour is linked, black when linked.
 */
using UnityEngine;

public class RoadTraverseComponent : MonoBehaviour
{
    public int pieceNumber;

    public Transform previousPiece;
    public Transform nextPiece;

    void OnDrawGizmos()
    {
        if (nextPiece == null && previousPiece == null)
        {
            Gizmos.color = Color.white;
        }
        else
        {
            Gizmos.color = Color.black;
        }

        Vector3 tmpUp = transform.up;
        Gizmos.DrawRay(transform.position, tmpUp);

        // After the first ray along transform.up, ten more are each turned 2 degrees about world
        // Y, so the eleven rays span 20 degrees.
        for (int i = 0; i < 10; i++)
        {
            tmpUp = Quaternion.Euler(new Vector3(0,2,0)) * tmpUp;
            Gizmos.DrawRay(transform.position, tmpUp);
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
