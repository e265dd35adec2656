/*
 * Returns from the profile screen when its view raises Close. It switches back to the previous
 * screen, plays the click sound and destroys its own GameObject.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Profile
{
    public class ProfileScreenMediator : EventMediator
    {
        [Inject]
        public ProfileScreenView view { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ProfileScreenEvent.Close, OnClose);
        }

        private void OnClose(IEvent payload)
        {
            // Both the close button and Escape arrive here, through the view's Close event.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(ProfileScreenEvent.Close, OnClose);

        }
    }
}
