/*
 * Runs the level-failed screen. On registration it subscribes to the view's button events, plays
 * the fail sound, sets the icon from the game model's fail type and takes the title from the
 * localized text under "FailType" plus that type. Retry, main menu and settings may first show an
 * interstitial, then reset checkpoint state as needed. They then dispatch the next screen or load
 * and destroy this screen's GameObject. Upgrade goes to the garage with the upgrade shop and shows
 * no ad. OnRemove removes the view listeners.
 */
using System.Collections;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Menu;
using SmartLocalization;
using strange.extensions.mediation.impl;
using NordeTia;
using UnityEngine;

namespace Assets.Scripts.View.End
{
    public class FailScreenMediator : EventMediator
    {
        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        [Inject]
        public FailScreenView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }
        
        public override void OnRegister()
        {
            Activate();
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Fail);
            // FellDown and Exploded share one icon; any other fail type keeps the sprite already
            // set on the view.
            switch (gameModel.FailType)
            {
                case FailType.Stuck:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/damagedIcon");
                    break;

                case FailType.Fuel:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/emptyTankIcon");
                    break;

                case FailType.FellDown:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/explosionIcon");
                    break;
                case FailType.Exploded:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/explosionIcon");
                    break;
                default:
                    break;
            }
            
            // The key is built from the enum name: for example, FailType.Fuel gives
            // "FailTypeFuel".
            view.TitleLabel.text = LanguageManager.Instance.GetTextValue("FailType" + gameModel.FailType);
            AdviceAndAds();
        }


        private void ShowInterstitial()
        {

            // The interstitial is logged with the current level index and shown only when
            // Ads.IsAMinutePassed() returns true; otherwise the action goes ahead with no ad.
            if (Ads.IsAMinutePassed())
            {
                applicationLogger.FailGameInterstitialSeen(levelModel.CurrentLevelIndex);
                Ads.instance.ShowInterstitial();
            }
        }
        
        

        IEnumerator WaitAndActivate()
        {
            yield return new WaitForSeconds(.5f);
            Activate();
        }

        private void OnMainMenu(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            ShowInterstitial();
            // Main menu clears both the last checkpoint and the CheckPointUsed flag, while Retry
            // clears only LastCheckPoint.
            gameModel.LastCheckPoint = null;
            gameModel.CheckPointUsed = false;
            dispatcher.Dispatch(GameEvent.LogQuitMainMenu);
            dispatcher.Dispatch(GameEvent.LoadGarage);
            // Each action ends by destroying this screen's GameObject after its dispatches.
            Destroy(gameObject);
        }

        private void OnUpgrade(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Sends ShopType.Upgrade as the garage load data. No interstitial is shown and the
            // checkpoint state is left as it is.
            dispatcher.Dispatch(GameEvent.LoadGarage, ShopType.Upgrade);
            Destroy(gameObject);
        }

        private void OnRetry(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            ShowInterstitial();
            // The restart is logged before LastCheckPoint is cleared and the level is loaded
            // again; CheckPointUsed is not touched.
            dispatcher.Dispatch(GameEvent.LogLevelRestartCommand);
            gameModel.LastCheckPoint = null;
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);
        }

        private void AdviceAndAds()
        {
            Activate();
        }

        void Activate()
        {
            view.dispatcher.AddListener(FailScreenEvent.Retry, OnRetry);
            view.dispatcher.AddListener(FailScreenEvent.Upgrade, OnUpgrade);
            view.dispatcher.AddListener(FailScreenEvent.MainMenu, OnMainMenu);
            view.dispatcher.AddListener(FailScreenEvent.Settings, OnSettings);
        }

        private void OnSettings(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            ShowInterstitial();
            // Switches to the settings screen through the screen-change event instead of a level
            // or garage load.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
            Destroy(gameObject);
        }

        void Deactivate()
        {
            view.dispatcher.RemoveListener(FailScreenEvent.Retry, OnRetry);
            view.dispatcher.RemoveListener(FailScreenEvent.Upgrade, OnUpgrade);
            view.dispatcher.RemoveListener(FailScreenEvent.MainMenu, OnMainMenu);
            view.dispatcher.RemoveListener(FailScreenEvent.Settings, OnSettings);
        }


        public override void OnRemove()
        {
            Deactivate();
        }
    }
}
