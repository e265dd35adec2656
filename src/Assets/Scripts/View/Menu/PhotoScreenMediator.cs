/*
 * Takes a photo of the garage scene and shares it. On Shoot it hides the buttons and runs a
 * coroutine that locks the garage camera, captures the frame and runs a two-second photo effect.
 * It then shares the image with a localized message, logs the event, and restores the camera and
 * buttons. _busy blocks overlapping shots, and Back or removal cancels a shot in progress.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Achievements;
using Assets.Scripts.Service.Share;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

using System.Collections;
using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    public class PhotoScreenMediator : EventMediator
    {

        [Inject]
        public PhotoScreenView view { get; set; }

        [Inject]
        public IShareService shareService { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IApplicationLogger applicationLogger { get; set; }

        /// <summary>
        /// True from the start of a shot until the coroutine finishes or Back cancels it.
        /// </summary>
        private bool _busy;
        private Coroutine _screenshot;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(PhotoScreenEvent.Back, OnBack);
            view.dispatcher.AddListener(PhotoScreenEvent.Shoot, OnShoot);
        }

        private void OnShoot(IEvent payload)
        {
            if (!_busy)
            {
                _busy = true;
                // The buttons are hidden before the capture, so they are not in the picture.
                view.Hide();
                _screenshot = StartCoroutine(CreateScreenshot());
            }
        }

        private IEnumerator CreateScreenshot()
        {
            dispatcher.Dispatch(GameEvent.LockGarageCamera);
            // ReadPixels must run after rendering has finished, which is why it waits for the end
            // of the frame.
            yield return new WaitForEndOfFrame();
            var screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            // Apply uploads the read pixels so the texture holds the image.
            screenshot.Apply();

            dispatcher.Dispatch(PhotoEffectEvent.RequestPhotoEffect);
            // The share waits for the effect to finish playing.
            yield return new WaitForSeconds(2);
            dispatcher.Dispatch(PhotoEffectEvent.FinalizePhotoEffect);
            shareService.Share(LanguageManager.Instance.GetTextValue("PhotoShareMessage"), screenshot, string.Empty, Application.productName);
            applicationLogger.TakePhoto(vehicleModel.CurrentVehicle.Id, playerModel.LastLevelIndex, playerModel.Coin);
            dispatcher.Dispatch(GameEvent.UnlockGarageCamera);
            _busy = false;
            view.Show();
        }

        private void OnBack(IEvent payload)
        {
            // When a shot is cancelled halfway, the effect and the camera lock it started are
            // undone here. The coroutine's own clean-up will never run.
            if (_busy)
            {
                StopCoroutine(_screenshot);
                dispatcher.Dispatch(PhotoEffectEvent.FinalizePhotoEffect);
                dispatcher.Dispatch(GameEvent.UnlockGarageCamera);
            }
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            // Stops any running capture when the mediator is removed. _screenshot stays set after
            // a shot completes.
            if (_screenshot != null)
            {
                StopCoroutine(_screenshot);
            }
            view.dispatcher.RemoveListener(PhotoScreenEvent.Back, OnBack);
            view.dispatcher.RemoveListener(PhotoScreenEvent.Shoot, OnShoot);
        }
    }
}
