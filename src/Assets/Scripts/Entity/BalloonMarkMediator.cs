/*
 * Mediates BalloonMark. On Slip the current vehicle's tires lose their grip: its tire friction drops
 * to SlipFriction for SlipDuration seconds, then gets back the value it had. A slip on the mark
 * while one is running only makes it last longer; when the mark goes away mid-slip the grip is
 * given back at once.
 */
using System.Collections;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class BalloonMarkMediator : EventMediator<BalloonMark>
    {
        private const float SlipFriction = 0.5f;
        private const float SlipDuration = 1.5f;

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        private VehicleController _controller;
        private float _initialFriction;
        private Coroutine _slip;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(BalloonMarkEvent.Slip, OnSlip);
        }

        private void OnSlip()
        {
            if (_slip != null)
            {
                StopCoroutine(_slip);
            }
            else
            {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
                _initialFriction = _controller.tireFriction;
            }

            _slip = StartCoroutine(Slip());
        }

        private IEnumerator Slip()
        {
            _controller.tireFriction = SlipFriction;
            yield return new WaitForSeconds(SlipDuration);
            RestoreGrip();
        }

        private void RestoreGrip()
        {
            if (_controller != null)
            {
                _controller.tireFriction = _initialFriction;
            }

            _controller = null;
            _slip = null;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(BalloonMarkEvent.Slip, OnSlip);
            if (_slip != null)
            {
                RestoreGrip();
            }
        }
    }
}
