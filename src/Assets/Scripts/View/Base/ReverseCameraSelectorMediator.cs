/*
 * Toggles the reverse camera option. The view starts from the stored setting. Each click flips the
 * view's state, stores it in the player settings and then dispatches SetReverseCamera.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class ReverseCameraSelectorMediator : EventMediator
    {
        [Inject]
        public ReverseCameraSelectorView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        private int selection;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ReverseCameraSelectorEvent.Update, OnReverseCameraChanged);

            view.IsReverseOn = playerModel.Settings.IsReverseCameraOn;
        }

        void OnReverseCameraChanged(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // The bool carried by the click is ignored; every click inverts the current state.
            view.IsReverseOn = !view.IsReverseOn;

            playerModel.Settings.IsReverseCameraOn = view.IsReverseOn;


            // SetReverseCamera has no payload. The new value is already stored in the model when
            // it is sent.
            dispatcher.Dispatch(GameEvent.SetReverseCamera);

        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(ReverseCameraSelectorEvent.Update, OnReverseCameraChanged);
        }
    }
}
