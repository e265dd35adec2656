/*
 * A speed-up strip on the road. Each time the player's car enters the trigger, its Rigidbody gets
 * BoostSpeed more speed along the car's forward direction.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

public class AcceleratorRoadView : EventView
{
    private const float BoostSpeed = 5f;

    [UsedImplicitly]
    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        Rigidbody body = other.GetComponentInParent<Rigidbody>();
        if (body != null)
        {
            body.AddForce(body.transform.forward * BoostSpeed, ForceMode.VelocityChange);
        }
    }
}
