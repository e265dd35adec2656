/*
 * Runs the level-complete screen. Init fills the view from the game model's last result (time,
 * stars, coins and title), hides the next-level button on the last level, advances the level index
 * and starts the view's step-by-step animation. When the view reports that the animation is done,
 * Complete opens the game-over alert after the final level, may request the rate-us popup, or
 * otherwise enables the buttons after a short delay. Button handlers do nothing while _interactive
 * is false, and they reset the camera before loading. Every handler except Retry works with the
 * index as Init advanced it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Behaviour;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.Share;
using Assets.Scripts.View.Menu;
using Assets.ScriptableObjects;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace Assets.Scripts.View.End
{
    public class SuccessScreenMediator : EventMediator
    {
        /// <summary>
        /// Makes the Warning sound play only on the first Activate, however often Activate runs.
        /// </summary>
        private bool audioPlayed;

        /// <summary>
        /// Gate checked first by every view-event handler; Deactivate is the only place that sets
        /// it false, and Activate sets it back to true.
        /// </summary>
        private bool _interactive = true;

        [Inject]
        public SuccessScreenView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IShareService shareService { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SuccessScreenEvent.Retry, OnRetry);
            view.dispatcher.AddListener(SuccessScreenEvent.Completed, OnAnimCompleted);
            view.dispatcher.AddListener(SuccessScreenEvent.Next, OnNext);
            view.dispatcher.AddListener(SuccessScreenEvent.PlaySoundFail, OnPlaySoundFail);
            view.dispatcher.AddListener(SuccessScreenEvent.PlaySoundSuccess, OnPlaySoundSuccess);
            view.dispatcher.AddListener(SuccessScreenEvent.MainMenu, OnMainMenu);
            // RateUsClosed arrives on the global dispatcher, not the view's; its handler shows
            // this screen again after Complete hid it for the popup.
            dispatcher.AddListener(ScreenEvent.RateUsClosed, OnRateUsClosed);
            Init();
        }

        private void Init()
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Victory);
            // ElapsedTime is taken as seconds: 83.25 gives 01:23.250. Minutes is only the minutes
            // part, so 3725 seconds shows as 02:05.000 with the hour dropped.
            var timeSpan = TimeSpan.FromSeconds(gameModel.LastResult.ElapsedTime);
            view.Time = string.Format("{0:D2}:{1:D2}.{2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
            view.StarCount = gameModel.LastResult.StarCount;
            view.CollectedCoin = gameModel.LastResult.CollectedCoin;
            view.CollectedCoinLabel.PostText = "/" + levelModel.CurrentLevel.CollectableCoinCount;

            view.TotalCoin = gameModel.LastResult.GetTotalCoin();
            view.Title = LanguageManager.Instance.GetTextValue("Level") + " " + gameModel.LastResult.Index;
            // The buttons stay disabled until Activate runs after the animation sequence has
            // completed.
            view.DisableButtons();
            // The check uses the index before the increment below. When the index equals the level
            // count there is no next level; with 20 levels, index 20 hides the button.
            if (levelModel.CurrentLevelIndex == levelModel.LevelList.Count)
            {
                view.NextLevelButton.SetActive(false);
            }

            // Advanced once here. Next then loads the following level, Retry steps back, MainMenu
            // tests the new value, and Complete compares it with LevelList.Count + 1 to find the
            // final level.
            levelModel.CurrentLevelIndex++;
            view.StartAnimation();
        }

        private void OnAnimCompleted(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            // The view raises Completed only after every queued item has played.
            StartCoroutine(Complete());

        }

        private void OnPlaySoundSuccess(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);
        }

        private void OnPlaySoundFail(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            // The invalid-click sound plays only when the bonus is zero; for any other bonus the
            // fail-sound event plays nothing.
            if (gameModel.LastResult.BonusCoin == 0)
            {
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
            }
        }


        void OnNext(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            ResetCamera();
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);
        }

        void OnRetry(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            ResetCamera();
            dispatcher.Dispatch(GameEvent.LogLevelRestartCommand);
            // Reverses Init's increment so that LoadLevel reloads the level just finished.
            levelModel.CurrentLevelIndex --;
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);


        }

        private void OnMainMenu(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (!_interactive)
            {
                return;
            }

            ResetCamera();
            // Tests the index after Init's increment. Below 4 a level is loaded instead of the
            // garage: an index of 2 becomes 3 and loads a level, while 3 becomes 4 and goes to the
            // garage.
            if (levelModel.CurrentLevelIndex < 4)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else
            {
                dispatcher.Dispatch(GameEvent.LoadGarage);
            }
            Destroy(gameObject);
        }


        /// <summary>
        /// Shows this screen again after Complete hid it for the rate-us popup.
        /// </summary>
        private void OnRateUsClosed(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            gameObject.SetActive(true);
        }

        private void Activate()
        {
            // Each time the buttons become active, unused assets are unloaded and a garbage
            // collection is forced.
            Resources.UnloadUnusedAssets();
            GC.Collect();
            if (!audioPlayed)
            {
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Warning);
                audioPlayed = true;
            }

            _interactive = true;

            view.EnableButtons();
        }

        private void Deactivate()
        {
            _interactive = false;
        }

        private void ResetCamera()
        {
            // If there is no main camera or it has no VehicleCameraController, the camera is left
            // as it is.
            if (Camera.main != null)
            {
                VehicleCameraController cameraController = Camera.main.GetComponent<VehicleCameraController>();
                if (cameraController != null)
                {
                    cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                }
            }
        }


        IEnumerator Complete()
        {
            yield return new WaitForSeconds(.05f);
            // Init has already advanced the index, so LevelList.Count + 1 means the level just
            // finished was the last one; with 20 levels, finishing at index 20 leaves 21.
            if (levelModel.CurrentLevelIndex == levelModel.LevelList.Count + 1)
            {
                screenModel.PanelName = PanelName.GameOver;
                screenModel.Icon = "likeIcon";
                screenModel.Title = LanguageManager.Instance.GetTextValue("Congrats");
                screenModel.Description = LanguageManager.Instance.GetTextValue("GameOver");
                screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
                // Callbacks left in the shared screen model are cleared before the alert uses it.
                screenModel.ClearCallbacks();
                Activate();
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
                yield break;
            }

            if (!playerModel.NeverShowRate && playerModel.Settings.ShowRateUs)
            {
                // Level 5 always qualifies; otherwise every multiple of
                // GameConfig.ShowRateUsPanelAfterEveryLevel does, so with a value of 3 that means
                // levels 3, 6 and 9.
                if (gameModel.LastResult.Index == 5 ||
                    gameModel.LastResult.Index % GameConfig.ShowRateUsPanelAfterEveryLevel == 0)
                {
                    if (!screenModel.RateUsAdviced)
                    {
                        // The popup is requested and the screen is hidden. The buttons are enabled
                        // first, so they work once OnRateUsClosed shows the screen again.
                        dispatcher.Dispatch(PopupEvents.ShowPopupRequest, Popups.RateUsFirstStep);
                        Activate();
                        gameObject.SetActive(false);
                        yield break;
                    }

                    // If the rating advice was already given, the buttons are enabled at once,
                    // with no popup and no extra delay.
                    Activate();
                    yield break;
                }
            }

            // On the normal path the buttons are enabled after a further 0.05 s.
            StartCoroutine(AutoActivator());
            yield break;
        }

        private IEnumerator AutoActivator()
        {
            yield return new WaitForSeconds(.05f);
            Activate();
        }


        public override void OnRemove()
        {
            // Dispose empties the view's animation list and sets it to null before the listeners
            // are removed.
            view.Dispose();
            StopCoroutine(Complete());
            view.dispatcher.RemoveListener(SuccessScreenEvent.Retry, OnRetry);
            view.dispatcher.RemoveListener(SuccessScreenEvent.Completed, OnAnimCompleted);
            view.dispatcher.RemoveListener(SuccessScreenEvent.MainMenu, OnMainMenu);
            view.dispatcher.RemoveListener(SuccessScreenEvent.PlaySoundFail, OnPlaySoundFail);
            view.dispatcher.RemoveListener(SuccessScreenEvent.PlaySoundSuccess, OnPlaySoundSuccess);
            view.dispatcher.RemoveListener(SuccessScreenEvent.Next, OnNext);
            dispatcher.RemoveListener(ScreenEvent.RateUsClosed, OnRateUsClosed);

        }
    }
}
