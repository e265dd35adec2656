/*
 * Each frame places the shadow object 0.1 units above the ground hit by a 10-unit downward
 * raycast (with no ground that near, it stays where it was), and destroys it with this object.
 */
using UnityEngine;

public class CarShadowCaster : MonoBehaviour
{
    public Transform ShadowObject;
    RaycastHit raycastHit;
    void Start()
    {
    }

    void Update()
    {
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out raycastHit, 10))
        {
            ShadowObject.transform.position = raycastHit.point + Vector3.up * 0.1f;
        }
    }

    private void OnDestroy()
    {
        Destroy(ShadowObject.gameObject);
    }
}
