/*
 * Turns collisions of an object's rigidbodies and colliders on or off based on its distance along
 * z from the car, whose position is held in the static carPosition field. The check runs once
 * every decimator frames, and that interval widens as the object gets farther away. An object with
 * no renderer in its children removes this component.
 */
using UnityEngine;

public class PhysicCulling : MonoBehaviour
{
    public static Vector3 carPosition;

    const float zTreshold = 35;

    public float myZ;
    public float carZ;

    Renderer myrenderer;

    Rigidbody[] myRigidBodies;
    Collider[] myColliders;

    private bool isEnabled = true;

    int iterator=0;
    public int decimator=5;

    private void Start()
    {
        iterator = Random.Range(0, decimator);
        myrenderer = GetComponentInChildren<Renderer>();
        if (myrenderer == null)
        {
            DestroyImmediate(this);
            return;
        }
        // Setting the counter to decimator makes the very first Update run the check at once.
        iterator = decimator;
        myRigidBodies = GetComponentsInChildren<Rigidbody>();
        myColliders = GetComponentsInChildren<Collider>();
    }

    private void Update()
    {
        if (++iterator >= decimator)
        {
            if (myrenderer == null)
            {
                DestroyImmediate(this);
                return;
            }
            iterator = 0;
            bool tempEnabled = false;

            float distanceToPlayer = Mathf.Abs(transform.position.z - carPosition.z);

            // Far objects are checked less often: beyond 105 units every 20 frames, beyond 70
            // every 10 frames, and otherwise every 5 frames.
            if (distanceToPlayer > 105)
            {
                decimator = 20;
            }
            else if (distanceToPlayer > 70)
            {
                decimator = 10;
            }
            else
            {
                decimator = 5;
            }

            // These fields store the distance and car z from the last check.
            myZ = distanceToPlayer;
            carZ = carPosition.z;

            if (distanceToPlayer > zTreshold)
            {
                tempEnabled = false;
            }
            else
            {
                tempEnabled = true;
            }

            // Components are only touched when the state flips, so an object that stays near or
            // stays far causes no writes. For example, at distance 80 the check runs every 10
            // frames, and because 80 is beyond 35, physics is turned off once.
            if (tempEnabled && !isEnabled)
            {
                isEnabled = true;
                foreach (var rigibody in myRigidBodies)
                {
                    if (rigibody != null)
                        rigibody.detectCollisions = true;
                }
                foreach (var collider in myColliders)
                {
                    if (collider != null)
                        collider.enabled = true;
                }
            }
            else if (!tempEnabled && isEnabled)
            {
                isEnabled = false;
                foreach (var rigibody in myRigidBodies)
                {
                    if (rigibody != null)
                        rigibody.detectCollisions = false;
                }
                foreach (var collider in myColliders)
                {
                    if (collider != null)
                        collider.enabled = false;
                }
            }
        }
    }
}
