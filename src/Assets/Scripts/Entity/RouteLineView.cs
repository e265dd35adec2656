/*
 * Shows progress along a route as a list of dot objects, with one marker child under Markers for
 * each level. DotCount turns a level index into the number of dots up to the dot nearest that
 * level's marker, and Show switches on exactly that many leading dots. JumpTo sets that count at
 * once. MoveTo shows the previous level's count, then a coroutine switches on the rest one every
 * 0.2 seconds and dispatches AnimationEnd. Dispose stops that coroutine.
 */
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
        private Coroutine _reveal;
        
        public void MoveTo(int index, int fromDelta = -1)
        {
            // With the default fromDelta of -1, the animation starts from the previous level's
            // dots; for index 3 it starts at DotCount(2).
            int from = DotCount(index + fromDelta);
            Show(from);
            _reveal = StartCoroutine(RevealDots(from, DotCount(index)));
        }

        IEnumerator RevealDots(int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                yield return new WaitForSeconds(0.2f);
                dots[i].SetActive(true);
            }
            // A final pause after the last dot. The end event is sent even when from equals to and
            // no dot was revealed.
            yield return new WaitForSeconds(0.2f);
            dispatcher.Dispatch(RouteLineViewEvent.AnimationEnd);
        }

        public void JumpTo(int index)
        {
            Show(DotCount(index));
        }

        // The dots from the start of the route up to the level's marker: up to the dot nearest to it.
        private int DotCount(int index)
        {
            // An index below 1, or an empty dot list, shows no dots.
            if (index < 1 || dots.Count == 0)
            {
                return 0;
            }
            // Level 1 uses marker child 0, and any index past the last marker uses the last one.
            Vector3 marker = Markers.GetChild(Mathf.Clamp(index, 1, Markers.childCount) - 1).position;
            int nearest = 0;
            for (int i = 1; i < dots.Count; i++)
            {
                if ((dots[i].transform.position - marker).sqrMagnitude < (dots[nearest].transform.position - marker).sqrMagnitude)
                {
                    nearest = i;
                }
            }
            // Converts the nearest dot's position into a count, so the nearest dot itself is
            // included.
            return nearest + 1;
        }

        private void Show(int count)
        {
            for (int i = 0; i < dots.Count; i++)
            {
                dots[i].SetActive(i < count);
            }
        }

        public void Dispose()
        {
            if (_reveal != null)
            {
                StopCoroutine(_reveal);
            }
        }
    }
}
