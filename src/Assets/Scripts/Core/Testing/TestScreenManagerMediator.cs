using System;
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class TestScreenManagerMediator : EventMediator
    {
        [Inject] public ScreenManager view { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }

        /// <summary>
        /// Only one screen exists at a time; Clean destroys it before a new one is made.
        /// </summary>
        private GameObject _currentScreen;
        /// <summary>
        /// Panels opened since the last screen change, destroyed together by Clean.
        /// </summary>
        private List<GameObject> _panels;

        public override void OnRegister()
        {
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.AddListener(ScreenEvent.OpenPanel, OnOpenPanel);
            dispatcher.AddListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);
            _panels = new List<GameObject>();
        }

        private void OnOpenPanel(IEvent payload)
        {
            if (payload == null)
            {
                return;
            }

            var elementType = (GameElement)payload.data;
            CreateNewPanel(elementType);
        }

        private void CreateNewPanel(GameElement name)
        {
            var go = Resources.Load<GameObject>("GUI/" + name);

            if (go == null)
            {
                return;
            }

            var newPanel = UnityEngine.Object.Instantiate(go);
            newPanel.transform.SetParent(view.PanelContainer, false);
            newPanel.transform.localScale = Vector3.one;

            _panels.Add(newPanel);
        }

        private void OnShowLoader(IEvent payload)
        {
            view.ShowLoader();
        }

        private void OnHideLoader(IEvent payload)
        {
            view.HideLoader();
        }

        private void OnChangeScreen(IEvent payload)
        {
            if (payload == null)
            {
                return;
            }
            var elementType = (GameElement)payload.data;
            // Requesting the screen already shown does nothing, so repeated LoadingScreen
            // dispatches such as those LoadLevelCommand sends are ignored.
            if (screenModel.Current == elementType) return;

            Debug.Log("Changing screen to (pre> " + screenModel.Previous + "):" + elementType);

            // Back is resolved to screenModel.Previous and re-dispatched, so the redirected
            // request passes through the same checks.
            if (elementType == GameElement.Back)
            {
                elementType = screenModel.Previous;
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, elementType);
                return;
            }

            // If the new prefab is missing, the old screen and panels are already gone while
            // screenModel keeps its old values.
            Clean();

            CreateNewScreen(elementType);
        }

        private void CreateNewScreen(GameElement name)
        {
            var go = Resources.Load<GameObject>("GUI/" + name);

            if (go == null)
            {
                return;
            }

            var newScreen = UnityEngine.Object.Instantiate(go);
            newScreen.transform.SetParent(view.ScreenContainer, false);
            newScreen.transform.localScale = Vector3.one;
            _currentScreen = newScreen;
            // Skipping LoadingScreen keeps it out of the back history: GarageScreen, then
            // LoadingScreen, then another screen leaves Previous as GarageScreen, so Back returns
            // there.
            if (screenModel.Current != GameElement.LoadingScreen)
            {
                screenModel.Previous = screenModel.Current;
            }
            screenModel.Current = name;
        }

        private void Clean()
        {
            // Hiding the loader here means every screen change ends any loading indicator.
            view.HideLoader();

            foreach (var panel in _panels)
            {
                UnityEngine.Object.Destroy(panel);
            }
            _panels.Clear();
            if (_currentScreen != null)
            {
                UnityEngine.Object.Destroy(_currentScreen);
            }
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.RemoveListener(ScreenEvent.OpenPanel, OnOpenPanel);
            dispatcher.RemoveListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }
    }
}
