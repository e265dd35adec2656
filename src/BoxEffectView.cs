/*
 * When the player enters the trigger, clears every constraint on each Rigidbody on this object and
 * its children. The boxes can then move freely under physics, and later entries change nothing.
 */
using UnityEngine;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using DG.Tweening;
using JetBrains.Annotations;

public class BoxEffectView : EventView
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rb in rigidbodies)
            {
                    rb.constraints = RigidbodyConstraints.None;
            }
        }
    }
}
