/*
 * Connects each level button on the map to the level and player models. On registration it uses
 * the player's results to decide whether the button is shown, locked, starred, marked as the last
 * reachable level, or preselected. A static field shared by all instances tracks the one selected
 * button. Clicks update CurrentLevelIndex and dispatch LevelChange, audio requests are forwarded
 * to the global dispatcher, and a LevelUnlocked event promotes the matching button to the new
 * selected last level.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelButtonMediator : EventMediator
    {
        /// <summary>
        /// Shared by every button mediator so that only one button shows as selected. OnRemove
        /// clears it if it points at this view.
        /// </summary>
        private static LevelButtonView selected;
        [Inject]
        public LevelButtonView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelButtonEvent.Click, OnClick);
            view.dispatcher.AddListener(LevelButtonEvent.PlayAudio, OnPlayAudio);
            dispatcher.AddListener(GameEvent.LevelUnlocked, OnLevelUnlocked);

            // view.Init must run first because it parses Index from the object name, and Init
            // below depends on Index.
            view.Init();
            Init();
        }

        private void OnLevelUnlocked(IEvent payload)
        {
            // Only the button whose index equals the player's LastLevelIndex reacts. It plays
            // sparkles one unit above itself, unlocks, becomes last and takes over the selection,
            // then clears the model's UnlockLevel flag.
            if (playerModel.LastLevelIndex == view.Index)
            {
                Vector3 position = transform.position;
                position.y += 1f;
                view.Sparkles.transform.position = position;
                view.Sparkles.Play();
                view.IsLast = true;
                view.IsLocked = false;
                if (selected != null)
                {
                    selected.Selected = false;
                }
                view.Selected = true;
                selected = view;
                levelModel.UnlockLevel = false;
            }
        }

        private void OnPlayAudio(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, payload.data);
        }

        private void Init()
        {
            // Index is 1-based, so with 10 levels buttons 1 to 10 stay active and button 11 is
            // hidden.
            if (view.Index > levelModel.LevelList.Count)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);

            view.Selected = false;
            view.IsLocked = true;

            // A new player with no results gets button 1 unlocked, selected and marked last.
            if (view.Index == 1 && playerModel.Results.Count == 0)
            {
                view.IsLocked = false;
                view.Selected = true;
                selected = view;
                view.SetAsLast();
                return;
            }

            // Example with 4 results: buttons 1 to 5 are unlocked, buttons 1 to 4 show the stars
            // stored at Results[Index - 1], and button 5 (Index - 1 == 4) is marked last.
            if (view.Index <= playerModel.Results.Count + 1)
            {
                view.IsLocked = false;
            }

            if (view.Index <= playerModel.Results.Count)
            {
                view.StarCount = playerModel.Results[view.Index - 1].StarCount;
            }

            if (view.Index - 1 == playerModel.Results.Count)
            {
                view.SetAsLast();
            }

            if (!view.IsLocked)
            {
                // If the last played level is the next unplayed one, it is reselected. Otherwise
                // the button after LastPlayedLevel is selected; for example, LastPlayedLevel 3
                // selects button 4. Because selected is set before the Click dispatch, OnClick
                // returns at once, so CurrentLevelIndex is assigned directly afterwards.
                if (view.Index == playerModel.LastPlayedLevel && playerModel.LastPlayedLevel == playerModel.Results.Count + 1)
                {
                    view.Selected = true;
                    selected = view;
                    view.dispatcher.Dispatch(LevelButtonEvent.Click, playerModel.LastPlayedLevel);
                    levelModel.CurrentLevelIndex = playerModel.LastPlayedLevel;
                }
                else if (view.Index == playerModel.LastPlayedLevel + 1)
                {
                    view.Selected = true;
                    selected = view;
                    view.dispatcher.Dispatch(LevelButtonEvent.Click, playerModel.LastPlayedLevel);
                    levelModel.CurrentLevelIndex = playerModel.LastPlayedLevel + 1;
                    dispatcher.Dispatch(GameEvent.LevelChange);
                }
            }
        }

        private void OnClick(IEvent payload)
        {
            // Clicking the already selected button does nothing.
            if (view == selected)
            {
                return;
            }
            levelModel.CurrentLevelIndex = (int)payload.data;
            view.Selected = true;
            dispatcher.Dispatch(GameEvent.LevelChange);
            if (selected != null)
            {
                selected.Selected = false;
                // After being deselected, the previous button gets its glow removed and
                // NormalSprite restored through LastLevel if it is the player's last level.
                if (playerModel.LastLevelIndex == selected.Index)
                {
                    selected.LastLevel();
                }
            }
            selected = view;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(LevelButtonEvent.Click, OnClick);
            view.dispatcher.RemoveListener(LevelButtonEvent.PlayAudio, OnPlayAudio);
            dispatcher.RemoveListener(GameEvent.LevelUnlocked, OnLevelUnlocked);

            if (selected == view)
            {
                selected = null;
            }
        }
    }
}
