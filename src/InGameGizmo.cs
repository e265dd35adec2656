/*
 * Keeps a gizmo 2 units above a selected object and moves that object when the gizmo is given a
 * new position.
 */
using UnityEngine;

public class InGameGizmo : MonoBehaviour
{
    enum SelectedAxisPlane
    {
        NONE = 0,
        AXIS_X,
        AXIS_Y,
        AXIS_Z,
        PLANE_YZ,
        PLANE_ZX,
        PLANE_XY,
        SIZE
    };

    private SelectedAxisPlane selectedAxisPlane;

    private GameObject selectedObject;
    private Vector3 AlignOffset;

    private void Awake()
    {
        AlignOffset = new Vector3(0f, 2f, 0f);
    }

    private void AlignWithSelectedObject()
    {
        transform.position = selectedObject.transform.position + AlignOffset;
    }

    public void UpdatePosition(Vector3 Position)
    {
        if (selectedObject != null)
        {
            // Keeps the offset: a gizmo position of (5, 7, 0) puts the object at (5, 5, 0). The
            // gizmo itself is not moved here.
            selectedObject.transform.position = Position - AlignOffset;
        }
    }

    public void SetSelectedObject(GameObject obj)
    {
        // A null object makes the alignment step throw.
        selectedObject = obj;
        AlignWithSelectedObject();
    }

    public void SetSelectedAxisPlane(string AxisName)
    {
        // Only "X" changes the selection; any other name leaves the previous axis or plane in
        // place.
        if (AxisName.Equals("X"))
        {
            selectedAxisPlane = SelectedAxisPlane.AXIS_X;
        }
    }
}
