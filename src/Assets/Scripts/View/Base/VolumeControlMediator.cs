/*
 * Connects the master volume slider to the stored Volume setting. The slider is loaded from that
 * setting on registration. Each update logs the new level as an in-game or main-menu change, then
 * applies it to AudioListener.volume and stores it.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class VolumeControlMediator : EventMediator
    {
        [Inject]
        public VolumeControlView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(VolumeControlEvent.Update, OnLevelUpdate);
            view.Level = playerModel.Settings.Volume;
        }

        private void OnLevelUpdate(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Pause and Playing count as in-game; every other state counts as main menu.
            if (gameModel.State == GameState.Pause || gameModel.State == GameState.Playing)
            {
                applicationLogger.VolumeSettingsChangedInGame(view.Level);
            } else
            {
                applicationLogger.VolumeSettingsChangedMainMenu(view.Level);
            }
            // The level is read from the slider, which the view has already updated before
            // dispatching.
            AudioListener.volume = view.Level;
            playerModel.Settings.Volume = view.Level;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(VolumeControlEvent.Update, OnLevelUpdate);
            
        }
    }

}
