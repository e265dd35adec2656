/*
 * Holds the scene references that ScreenManagerMediator uses to build screens: a table mapping
 * GameElement values to screen prefabs, a loading indicator, the level camera, and the containers
 * where screens and panels are placed.
 */
using Assets.Scripts.Enum;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class ScreenManager : EventView
    {
        public List<ScreenObjects> screens;
        public GameObject _loadingIndicator;
        public Camera LevelCamera;

        public Transform ScreenContainer;
        public Transform PanelContainer;

        public void HideLoader()
        {
            if (_loadingIndicator == null)
                return;

            _loadingIndicator.SetActive(false);
        }

        public void ShowLoader()
        {
            if (_loadingIndicator == null)
                return;

            _loadingIndicator.SetActive(true);
            // Moves the indicator to the second position among its siblings. UI siblings draw in
            // order, so it covers the first sibling and sits under any later ones.
            _loadingIndicator.transform.SetSiblingIndex(1);
        }

        /// <summary>
        /// Does a linear search in which the first matching entry wins. It returns null when
        /// nothing matches, and the mediator then falls back to Resources.
        /// </summary>
        public GameObject GetScreen(GameElement name)
        {
            foreach (var item in screens)
            {
                if (item.popupEnum == name)
                    return item.popupPrefab;
            }

            return null;
        }
    }
}
