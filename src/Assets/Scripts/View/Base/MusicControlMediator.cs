/*
 * Binds the music slider to the stored Music setting. The view is loaded from that setting on
 * registration. Every slider update writes the level back to the setting; the AudioListener volume
 * is the game volume's (VolumeControlMediator).
 */
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class MusicControlMediator : EventMediator
    {
        [Inject]
        public MusicControlView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(VolumeControlEvent.Update, OnLevelUpdate);
            view.Level = playerModel.Settings.Music;
        }

        private void OnLevelUpdate(IEvent payload)
        {
            playerModel.Settings.Music = view.Level;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(VolumeControlEvent.Update, OnLevelUpdate);
        }
    }
}
