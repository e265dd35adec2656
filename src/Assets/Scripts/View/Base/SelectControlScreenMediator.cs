/*
 * Runs the control scheme screen. It remembers the scheme stored at registration, lets the player
 * cycle through every ControlType value with wrap-around, and writes each choice straight into the
 * player settings. On close, it either completes the first-time selection and loads the level, or
 * requests a save if the scheme differs from the remembered one. Both paths destroy the screen. On
 * removal, a changed scheme is logged as an in-game or main-menu change.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class SelectControlScreenMediator : EventMediator
    {
        [Inject]
        public SelectControlScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// The wrap logic treats ControlType values as running from 0 to typeCount - 1.
        /// </summary>
        private int typeCount;

        /// <summary>
        /// The scheme at registration; it is compared on close and on removal to detect a change.
        /// </summary>
        private ControlType initType;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SelectControllerScreenEvent.Close, OnClose);
            view.dispatcher.AddListener(SelectControllerScreenEvent.Update, OnController);

            typeCount = System.Enum.GetNames(typeof(ControlType)).Length;

            view.ControllerType = initType = playerModel.Settings.ControllerType;
        }

        private void OnClose(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            // First-time path: on the first level, before any scheme was chosen, confirming marks
            // the choice as made and loads the level instead of saving.
            if (screenModel.FirstLevel && !playerModel.Settings.ControlTypeSelected)
            {
                playerModel.Settings.ControlTypeSelected = true;

                dispatcher.Dispatch(GameEvent.LoadLevel);

                UnityEngine.Object.Destroy(gameObject);
            }
            else
            {
                // Otherwise a save is requested only when the scheme differs from the one at
                // registration.
                if (initType != playerModel.Settings.ControllerType)
                {
                    dispatcher.Dispatch(GameEvent.SaveGame);
                }

                UnityEngine.Object.Destroy(gameObject);
            }
        }

        private void OnController(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

            switch ((int)payload.data)
            {
                case 0:
                    ControlType type = playerModel.Settings.ControllerType;
                    // Predecrement on the enum: with three types, stepping back from 0 gives -1,
                    // which wraps to the value 2.
                    if (--type < 0)
                    {
                        type = (ControlType)(typeCount - 1);
                    }
                    // The model and the view are set together, so the view rebuilds its scheme
                    // prefab on every step.
                    view.ControllerType = playerModel.Settings.ControllerType = type;
                    break;
                case 1:
                    type = playerModel.Settings.ControllerType;
                    // Stepping forward past the last value wraps to ControlType.A. With three
                    // types, value 2 becomes 3 and is replaced by A.
                    if ((int)(++type) > typeCount - 1)
                    {
                        type = ControlType.A;
                    }
                    view.ControllerType = playerModel.Settings.ControllerType = type;
                    break;
            }
        }

        public override void OnRemove()
        {

            // The change is logged once, at removal, using the final scheme. Cycling away and back
            // to the starting scheme logs nothing.
            if (initType != playerModel.Settings.ControllerType)
            {
                if(gameModel.State == GameState.Pause || gameModel.State == GameState.Playing)
                {
                    applicationLogger.ControllerSettingsChangedInGame(playerModel.Settings.ControllerType.ToString());
                } else
                {
                    applicationLogger.ControllerSettingsChangedMainMenu(playerModel.Settings.ControllerType.ToString());
                }
            }
            view.dispatcher.RemoveListener(SelectControllerScreenEvent.Close, OnClose);
            view.dispatcher.RemoveListener(SelectControllerScreenEvent.Update, OnController);
        }
    }
}
