/*
 * A spinning pickup. When a collider tagged Player enters, it removes its box collider so it
 * triggers once and stops its particles. It then shrinks, flies toward the screen's upper-left
 * corner, destroys its parent when the shrink ends and reports collection.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using DG.Tweening;

public class FixItemView : EventView
{
    public ParticleSystem Glow;
    public ParticleSystem Sparkle;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Destroy(GetComponent<BoxCollider>());
            Glow.Clear();
            Glow.Stop();
            Sparkle.Clear();
            Sparkle.Stop();
            transform.DOScale(.5f, .4f).OnComplete(delegate { Destroy(transform.parent.gameObject); });
            // Screen pixels 60 from the left and 20 below the top, 20 units beyond the camera's
            // near clip plane.
            var moveTarget = new Vector3(60, Screen.height - 20, Camera.main.nearClipPlane + 20);
            transform.DOMove(Camera.main.ScreenToWorldPoint(moveTarget), .5f);
            dispatcher.Dispatch(FixItemEvents.OnFixItemCollected);
        }
    }

    private void Update()
    {
        // Turns 150 degrees per second about the local up axis; scaling by deltaTime keeps the
        // speed independent of frame rate.
        transform.Rotate(Vector3.up, Time.deltaTime * 150f);
    }
}
