/*
 * Fills the level details screen from the level and player models and routes its buttons. It
 * listens to the view for Garage, Next and Settings, and to the global dispatcher for LevelChange,
 * which the level buttons raise when the selection changes. The refresh also runs once on
 * registration. Each refresh stores the shown level as the player's LastPlayedLevel, which the
 * level buttons read when they next initialise.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelScreenMediator : EventMediator
    {
        [Inject]
        public LevelScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IMessageModel messageModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IBackEndService backEndService { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelScreenEvent.Garage, OnGarage);
            view.dispatcher.AddListener(GarageScreenEvent.Next, OnNext);
            view.dispatcher.AddListener(GarageScreenEvent.Settings, OnSettings);
            dispatcher.AddListener(GameEvent.LevelChange, OnLevelChange);

            OnLevelChange();
        }

        private void OnLevelChange()
        {
            // Creates an empty LevelVo when none is set, so the coin count reads below do not hit
            // a null reference.
            if (levelModel.CurrentLevel == null)
            {
                levelModel.CurrentLevel = new LevelVo();
            }
            view.BestTime = LevelItemsHelper.GetLevelItem(levelModel.CurrentLevelIndex).t;
            // CurrentLevelIndex is 1-based. With 3 results, levels 1 to 3 show the player's time
            // from Results[index - 1], and level 4 or higher hides the row.
            if (playerModel.Results.Count >= levelModel.CurrentLevelIndex)
            {
                view.YourTime = playerModel.Results[levelModel.CurrentLevelIndex - 1].ElapsedTime;
            }
            else
            {
                view.Hide();
            }
            view.Level = levelModel.CurrentLevelIndex;
            view.BonusCountLabel.text = levelModel.CurrentLevel.PerfectBonusCoinCount.ToString();
            view.CoinCountLabel.text = levelModel.CurrentLevel.CollectableCoinCount.ToString();
            view.SuccessCountLabel.text = levelModel.CurrentLevel.SuccessCoinCount.ToString();
            playerModel.LastPlayedLevel = levelModel.CurrentLevelIndex;
        }

        private void OnGarage(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.LoadGarage);
            // The screen destroys its own GameObject after asking for the garage; OnSettings does
            // the same after requesting the screen change.
            Destroy(gameObject);
        }

        private void OnSettings(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
            Destroy(gameObject);
        }

        private void OnNext(IEvent payload)
        {
            // Saves before leaving. A player who has not yet chosen a control type goes to the
            // control selection screen with FirstLevel set, instead of loading the level.
            dispatcher.Dispatch(GameEvent.LevelLoadingStarted);
            dispatcher.Dispatch(GameEvent.SaveGame);
            if (playerModel.Settings.ControlTypeSelected)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else
            {
                screenModel.FirstLevel = true;
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SelectControlScreen);
            }
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(LevelScreenEvent.Garage, OnGarage);
            dispatcher.RemoveListener(GameEvent.LevelChange, OnLevelChange);
            view.dispatcher.RemoveListener(GarageScreenEvent.Next, OnNext);
            view.dispatcher.RemoveListener(GarageScreenEvent.Settings, OnSettings);
        }
    }
}
