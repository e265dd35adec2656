/*
 * Mediator for the follower view that listens for StartLevel. The handler returns early when no
 * vehicle exists and otherwise takes no action.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class FollowerMediator : EventMediator
    {
        [Inject] public FollowerView view { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
        }

        private void OnStartLevel()
        {
            if (vehicleModel.Vehicle == null)
            {
                return;
            }
        }

        /// <summary>
        /// Loops indefinitely, yielding once per frame without doing any work, until stopped.
        /// </summary>
        private IEnumerator AlignWithCar()
        {
            while (true)
            {
                yield return null;
            }
        }

        public override void OnRemove()
        {
            StopCoroutine(AlignWithCar());
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
