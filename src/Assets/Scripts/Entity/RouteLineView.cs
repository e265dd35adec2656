using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Config;

using DG.Tweening;
using strange.extensions.dispatcher.api;

namespace Assets.Scripts.Entity
{
    public class RouteLineView : EventView
    {
        public Transform Markers;
        public List<GameObject> dots;
        
        public void MoveTo(int index, int fromDelta = -1)
        {

            StartCoroutine(RevealDots());
        }

        IEnumerator RevealDots()
        {
            yield return new WaitForSeconds(0.2f);
            dispatcher.Dispatch(RouteLineViewEvent.AnimationEnd);
        }

        public void JumpTo(int index)
        {
        }

        public void Dispose()
        {
            StopCoroutine(RevealDots());
        }
    }
}
