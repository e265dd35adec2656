/*
 * Drives the settings screen. It shows the stored control scheme on the controls button and opens
 * the control scheme panel when that button is pressed. On close it plays a click, requests a
 * save, changes back to the previous screen and destroys its own game object.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Base
{
    public class SettingsScreenMediator : EventMediator
    {
        [Inject]
        public SettingsScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SettingsScreenEvent.Close, OnClose);
            view.dispatcher.AddListener(SettingsScreenEvent.Controllers, OnController);


            view.ControllerType = playerModel.Settings.ControllerType.ToString();
        }

        /// <summary>
        /// Registered as a parameterless callback; the close event carries no payload.
        /// </summary>
        private void OnClose()
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // A save is requested on every close, whether or not any setting changed.
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);

            Object.Destroy(gameObject);
        }

        private void OnController(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // The scheme panel opens on top of this screen; this screen is not destroyed.
            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.SelectControlScreen);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(SettingsScreenEvent.Close, OnClose);
            view.dispatcher.RemoveListener(SettingsScreenEvent.Controllers, OnController);
        }

    }
}
