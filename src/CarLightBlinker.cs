/*
 * Watches the camera's local yaw. When the yaw enters a 20-degree window around 0 or around 180,
 * it runs a one-shot DOTween sequence that dispatches back or front light events in a blink
 * pattern, ending with none. Outside both windows it dispatches ViewCarNone every frame and
 * rearms.
 */
using Assets.Scripts.Entity;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

public class CarLightBlinker : EventView
{
    public Transform Camera;
    private const float angleTresholdBack = 20f;
    private const float angleTresholdFront = 20f;
    private bool lastFrameInsideAngle;
    
    internal bool checkAngle;

    private void Update()
    {
        if (!checkAngle) return;
        
        float cameraAngle = Camera.transform.localEulerAngles.y;
        // Maps 0–360 to -180–180. For example, a yaw of 350 becomes -10, which lies inside the
        // back window.
        cameraAngle = cameraAngle > 180f ? cameraAngle - 360f : cameraAngle;
        
        if (Mathf.Abs(cameraAngle) < angleTresholdBack)
        {
            // The flag stops the sequence from restarting every frame while the camera stays in a
            // window. It is shared by both windows and cleared only in the middle region.
            if (lastFrameInsideAngle) return;
            
            lastFrameInsideAngle = true;
            
            var tweener = DOTween.Sequence();
            // Timeline: back at once, none at 0.2 s, back at 0.3 s, none at 2.3 s, then a 0.2 s
            // tail.
            tweener.PrependCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarBack); }).AppendInterval(0.2f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarNone); }).AppendInterval(0.1f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarBack); }).AppendInterval(2f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarNone); }).AppendInterval(0.2f)
                .SetLoops(1).Play();
        }
        else if (Mathf.Abs(cameraAngle) > 180f - angleTresholdFront)
        {
            if (lastFrameInsideAngle) return;
            
            var tweener = DOTween.Sequence();
            lastFrameInsideAngle = true;
            
            tweener.PrependCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarFront); }).AppendInterval(0.2f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarNone); }).AppendInterval(0.1f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarFront); }).AppendInterval(2f)
                .AppendCallback(() => { dispatcher.Dispatch(GarageEvent.ViewCarNone); }).PrependInterval(0.2f)
                .SetLoops(1).Play();
        }
        else
        {
            // Between 20 and 160 degrees either way, for example at 90.
            dispatcher.Dispatch(GarageEvent.ViewCarNone);
            lastFrameInsideAngle = false;
        }
    }
}
