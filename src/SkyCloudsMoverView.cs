/*
 * Drifts a cloud left at moveCoeff units per second until its local x reaches -40. It then shrinks
 * the cloud with a DOTween scale, moves it 80 units to the right and grows it back to scale 1, so
 * clouds loop across the sky.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SkyCloudsMoverView : EventView
{
    public float initialScale;
    public bool animationStarted;
    public float moveCoeff = 0.1f;

    public void Update()
    {
        if (transform.localPosition.x > -40f)
        {
            transform.Translate(Vector3.left * Time.deltaTime * moveCoeff);
        }
        else if (!animationStarted)
        {
            // Set before the tween starts so that later frames at x ≤ -40 don't start it again.
            // The callback clears it after the jump.
            animationStarted = true;
            transform.DOScale(0.2f, 1.2f).OnComplete(() =>
            {
                // Multiplying left by -80 gives 80 units right, so a cloud leaving near x -40
                // comes back near x 40.
                transform.Translate(Vector3.left * -80f);
                transform.DOScale(1f, 0.2f);
                animationStarted = false;
            });
        }
    }
}
