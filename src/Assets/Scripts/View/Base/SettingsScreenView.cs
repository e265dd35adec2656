/*
 * Localizes the controls button label from the scheme name. Close and Controllers events are
 * raised from button clicks or the Escape key.
 */
using Assets.Scripts.Core.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using JetBrains.Annotations;

namespace Assets.Scripts.View.Base
{
    public class SettingsScreenView : EventView
    {
        public Translate ButtonTranslator;

        /// <summary>
        /// The key prefix can be edited in the Inspector. With the default prefix and scheme A, the
        /// label key becomes ControllerType_A.
        /// </summary>
        public string ControllerTypeLanguageKeyPrefix = "ControllerType_";

        public string ControllerType
        {
            set
            {
                ButtonTranslator.SetKey(ControllerTypeLanguageKeyPrefix + value);
            }
        }

        public void OnCloseClick()
        {
            dispatcher.Dispatch(SettingsScreenEvent.Close);
        }

        public void OnControllersClick()
        {
            dispatcher.Dispatch(SettingsScreenEvent.Controllers);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape raises the same Close event as the close button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(SettingsScreenEvent.Close);
            }
        }

    }
}
