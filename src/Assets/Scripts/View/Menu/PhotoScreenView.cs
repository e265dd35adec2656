/*
 * Holds the photo screen's Shoot and Back buttons and turns clicks and the Escape key into
 * PhotoScreenEvent dispatches. Hide and Show toggle both buttons together, which lets the mediator
 * keep them out of the captured photo.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    public class PhotoScreenView : EventView
    {
        public GameObject ShootButton;
        public GameObject BackButton;

        public void Hide()
        {
            ShootButton.SetActive(false);
            BackButton.SetActive(false);
        }

        public void Show()
        {
            ShootButton.SetActive(true);
            BackButton.SetActive(true);
        }

        public void OnShootClick()
        {
            dispatcher.Dispatch(PhotoScreenEvent.Shoot);
        }

        public void OnBackClick()
        {
            dispatcher.Dispatch(PhotoScreenEvent.Back);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape is handled the same as the Back button.
                dispatcher.Dispatch(PhotoScreenEvent.Back);
            }
        }
    }
}
