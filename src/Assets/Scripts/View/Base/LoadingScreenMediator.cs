/*
 * Runs the loading bar as an endless loop. Every 0.1 seconds it raises the slider value by one.
 * When the value sits at its maximum, it is first dropped back to the minimum.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class LoadingScreenMediator : EventMediator
    {
        [Inject]
        public LoadingScreenView view { get; set; }

        private Coroutine _tick;

        public override void OnRegister()
        {
            _tick = StartCoroutine(OnTimeTick());
        }

        IEnumerator OnTimeTick()
        {
            yield return new WaitForSeconds(0.1f);

            // The reset happens before the increment, so the bar shows min + 1 right after
            // wrapping. For a range of 0 to 10 it shows 1, 2, … 10, then 1 again.
            if (view.LoadingBar.value == view.LoadingBar.maxValue)
            {
                view.LoadingBar.value = view.LoadingBar.minValue;
            }
            view.LoadingBar.value++;
            // Each tick starts a new coroutine for the next tick instead of looping inside one
            // coroutine.
            _tick = StartCoroutine(OnTimeTick()); // repeat the tick
        }

        public override void OnRemove()
        {
            StopCoroutine(_tick);
        }
    }
}
