/*
 * Plays the assigned particle effect whenever any collider enters this object's trigger, whatever
 * that collider is.
 */
using UnityEngine;

public class OnHitPlay : MonoBehaviour
{

    public ParticleSystem OnHitVfx;

    void OnTriggerEnter(Collider other)
    {
       
        OnHitVfx.Play();
    }
}
