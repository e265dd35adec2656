/*
 * Switches the single active screen and tracks the extra panels opened over it, in answer to
 * dispatcher events. A screen change hides the loader and destroys the current screen and all
 * panels. It then instantiates the new screen from the view's prefab table, or from Resources
 * under "GUI/<name>", places it in ScreenContainer, and records the move in screenModel.Current
 * and Previous. Panels are placed in PanelContainer and live until the next screen change. Back is
 * turned into the previous screen and dispatched again, so it passes through the same checks.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager
{
    public class ScreenManagerMediator : EventMediator
    {
        /// <summary>
        /// The screen instance that the next Clean destroys.
        /// </summary>
        GameObject _currentScreen;
        /// <summary>
        /// Panels opened since the last screen change. Each one is destroyed when the screen
        /// changes.
        /// </summary>
        private List<GameObject> _panels;

        [Inject]
        public ScreenManager view { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

		[Inject]
		public INetConnectionService netConnectionService {get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.AddListener(ScreenEvent.OpenPanel, OnOpenPanel);

            dispatcher.AddListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);

            _panels = new List<GameObject>();

            // Publishes the Canvas on this object through screenModel so other code can reach it.
            screenModel.Canvas = GetComponent<Canvas>();
        }

        private void OnOpenPanel(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (payload == null || payload.data == null)
                return;

            GameElement name = (GameElement)payload.data;
            CreateNewPanel(name);
        }

        private void CreateNewPanel(GameElement name)
        {
            // The prefab path comes from the enum name, so a value named X loads "GUI/X". If no
            // prefab is found, the request is silently ignored.
            GameObject prefab = Resources.Load<GameObject>("GUI/" + name.ToString());

            if (prefab == null)
                return;

            GameObject go = GameObject.Instantiate<GameObject>(prefab);
            go.transform.SetParent(view.PanelContainer, false);
            go.transform.localScale = Vector3.one;

            _panels.Add(go);
        }

        private void OnShowLoader(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            view.ShowLoader();
        }

        private void OnHideLoader(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            view.HideLoader();
        }

        private void OnChangeScreen(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            if (payload == null)
                return;

            GameElement next = (GameElement)payload.data;

            // Asking for the screen that is already showing does nothing, so it is never rebuilt.
            if (screenModel.Current == next)
                return;

			ChangeScreen(ref next);
        }

        /// <summary>
        /// Back does not build a screen here. It is replaced with Previous and dispatched again, so
        /// the same-screen check in OnChangeScreen applies to the resolved target.
        /// </summary>
        void ChangeScreen(ref GameElement next)
        {
            if (next == GameElement.Back)
            {
                next = screenModel.Previous;

                dispatcher.Dispatch(ScreenEvent.ChangeScreen, next);
                return;
            }

            // The connection check is skipped for the continue, fail and pause overlays and runs
            // for every other screen.
            if (next != GameElement.ContinuePanel && next != GameElement.FailScreen && next != GameElement.PauseScreen)
                netConnectionService.Check();

            // Tear-down happens before creation, so only one screen exists at a time.
            Clean();
            CreateNewScreen(next);
        }

        private void CreateNewScreen(GameElement name)
        {
            // The level camera is switched off for the garage, photo and level screens and
            // switched on for all others.
            if (name == GameElement.GarageScreen || name == GameElement.PhotoScreen || name == GameElement.LevelScreen)
                view.LevelCamera.enabled = false;
            else
                view.LevelCamera.enabled = true;

            var canvasscaller = GetComponent<CanvasScaler>();
            // LevelScreen scales by an even blend of width and height (0.5). Every other screen
            // scales by height alone (1).
            canvasscaller.matchWidthOrHeight = name == GameElement.LevelScreen ? 0.5f : 1;

			try
			{
				GameObject prefab = view.GetScreen(name);

				if (prefab == null)
					prefab = Resources.Load<GameObject>("GUI/" + name.ToString());

				// With no prefab anywhere, the code rebuilds the screen that was current, since
				// Clean has already destroyed it. If the current screen is the one requested,
				// nothing is rebuilt.
				if (prefab == null)
				{
					GameElement next = screenModel.Current;
					if (next != name)
						ChangeScreen(ref next);
					return;
				}

				GameObject go = GameObject.Instantiate<GameObject>(prefab);

				go.transform.SetParent(view.ScreenContainer, false);
				go.transform.localScale = Vector3.one;
				_currentScreen = go;

				// The loading screen is never stored as Previous. After Loading, Menu, Garage,
				// pressing Back from Garage returns to Menu, and it never returns to the loader.
				if (screenModel.Current != GameElement.LoadingScreen)
					screenModel.Previous = screenModel.Current;

				screenModel.Current = name;
			}
			catch (Exception)
			{
				GameElement next = screenModel.Current;
				ChangeScreen(ref next);
			}
        }

        /// <summary>
        /// Hides the loader, destroys every tracked panel and empties the list, then destroys the
        /// current screen if there is one.
        /// </summary>
        void Clean()
        {
            view.HideLoader();

            foreach (var panel in _panels)
            {
                GameObject.Destroy(panel);
            }

            _panels.Clear();

            if (_currentScreen != null)
                GameObject.Destroy(_currentScreen);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.RemoveListener(ScreenEvent.OpenPanel, OnOpenPanel);

            dispatcher.RemoveListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }

        /// <summary>
        /// This Unity message runs on quit and asks listeners to save the game.
        /// </summary>
        void OnApplicationQuit()
        {
            dispatcher.Dispatch(GameEvent.SaveGame);
        }
    }
}
