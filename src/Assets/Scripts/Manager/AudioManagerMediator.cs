/*
 * Plays, stops, pauses and resumes the AudioSources held by the AudioManager view in answer to
 * dispatcher events. Play and stop requests carry an index into view.sourceList. Showing an
 * overlay screen or certain popups pauses every source that is playing, and returning to the HUD
 * or closing a popup unpauses them. The IsPaused flag and the playingSounds list are shared by
 * these handlers, so resume only touches the sources that the last pause stopped. Fail and retry
 * stop everything and clear that record. OnRegister creates the list, so it has to run before any
 * handler fires.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class AudioManagerMediator : EventMediator
    {
        /// <summary>
        /// Set when audio is suspended. It keeps a second pause from adding the same sources to
        /// playingSounds twice, and keeps a screen change from resuming when nothing was paused.
        /// </summary>
        private bool IsPaused;
        /// <summary>
        /// Holds the sources that PauseAllPlayingSounds paused, so a resume unpauses only those and
        /// leaves idle or stopped sources alone. It is emptied after a resume, a fail and a retry.
        /// </summary>
        private List<AudioSource> playingSounds;

        [Inject]
        public AudioManager view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        public AudioManagerMediator()
        {
        }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.PlayAudioLoop, OnPlayAudioLoop);
            dispatcher.AddListener(GameEvent.PlayAudio, OnPlayAudio);
            dispatcher.AddListener(GameEvent.StopAudio, OnStopAudio);
            dispatcher.AddListener(GameEvent.Inited, OnInited);
            dispatcher.AddListener(GameEvent.Failed, OnFailed);
            dispatcher.AddListener(GameEvent.Retry, OnRetry);
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnShowScreen);
            dispatcher.AddListener(PopupEvents.ShowPopupRequest, OnShowPopUp);
            dispatcher.AddListener(PopupEvents.ClosePopupRequest, OnClosePopUp);

            // The list exists from here on. Before this point, and after OnRemove sets it to null,
            // the handlers would have no record to work with.
            playingSounds = new List<AudioSource>();
        }

        /// <summary>
        /// A failed level ends any pause. The sources recorded as paused are stopped and forgotten,
        /// then every source in the view is stopped, so no sound carries over to the next screen.
        /// </summary>
        private void OnFailed(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            IsPaused = false;
            for (int i = 0; playingSounds != null && i < playingSounds.Count; i++)
            {
                playingSounds[i].Stop();
            }
            playingSounds.Clear();

            for (int i = 0; i < view.sourceList.Length; i++)
                view.sourceList[i].Stop();
        }

        /// <summary>
        /// Retry resets audio exactly as a failure does: pause state is cleared and every source is
        /// stopped.
        /// </summary>
        private void OnRetry(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            IsPaused = false;
            for (int i = 0; playingSounds != null && i < playingSounds.Count; i++)
            {
                playingSounds[i].Stop();
            }
            playingSounds.Clear();

            for (int i = 0; i < view.sourceList.Length; i++)
                view.sourceList[i].Stop();
        }

        /// <summary>
        /// This runs for any closed popup, whichever one caused the pause. When nothing was
        /// recorded as paused, the resume finds an empty list and does nothing.
        /// </summary>
        private void OnClosePopUp(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            IsPaused = false;
            ResumeAllPlayingSounds();
        }

        /// <summary>
        /// Only the Settings and TimeIsUp popups pause audio. Other popups leave the sound playing.
        /// </summary>
        void OnShowPopUp(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            Popups popupEnum = (Popups)payload.data;
            if (popupEnum == Popups.Settings || popupEnum == Popups.TimeIsUp)
            {
                if (!IsPaused)
                {
                    IsPaused = true;
                    PauseAllPlayingSounds();
                }
            }
        }

        /// <summary>
        /// Six overlay screens pause audio and HudScreen resumes it. Any other screen leaves the
        /// pause state as it is, so a pause survives moving between overlays.
        /// </summary>
        void OnShowScreen(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            Assets.Scripts.Enum.GameElement state = (Assets.Scripts.Enum.GameElement)payload.data;

            if (state == Assets.Scripts.Enum.GameElement.PauseScreen || state == Assets.Scripts.Enum.GameElement.SuccessScreen
                || state == Assets.Scripts.Enum.GameElement.FailScreen || state == Assets.Scripts.Enum.GameElement.WatchAdPanel
                || state == Assets.Scripts.Enum.GameElement.PurchasePanel || state == Assets.Scripts.Enum.GameElement.ContinuePanel)
            {
                if (!IsPaused)
                {
                    IsPaused = true;
                    PauseAllPlayingSounds();
                }
            }
            else if (state == Assets.Scripts.Enum.GameElement.HudScreen)
            {
                if (IsPaused)
                {
                    IsPaused = false;
                    ResumeAllPlayingSounds();
                }
            }
        }

        /// <summary>
        /// Unpauses the recorded sources and then forgets them, so the next pause starts from an
        /// empty record.
        /// </summary>
        void ResumeAllPlayingSounds()
        {
            for (int i = 0; playingSounds != null && i < playingSounds.Count; i++)
            {
                playingSounds[i].UnPause();
            }

            playingSounds.Clear();
        }

        /// <summary>
        /// Only sources playing at this moment are recorded. With five sources where indexes 0 and
        /// 3 are playing, playingSounds ends up holding just those two.
        /// </summary>
        void PauseAllPlayingSounds()
        {
            foreach (var source in view.sourceList)
            {
                if (source.isPlaying)
                {
                    playingSounds.Add(source);
                    source.Pause();
                }
            }
        }

        /// <summary>
        /// Applies the saved volume to the global listener, then unsubscribes, so any later Inited
        /// event leaves the volume as it is.
        /// </summary>
        private void OnInited(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            AudioListener.volume = playerModel.Settings.Volume;
            dispatcher.RemoveListener(GameEvent.Inited, OnInited);
        }

        /// <summary>
        /// The looping variant starts a source only if it is idle, so repeated requests do not
        /// restart the clip. An index at or past the end of sourceList is ignored.
        /// </summary>
        private void OnPlayAudioLoop(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            int sound = (int)payload.data;

            if (sound < view.sourceList.Length && !view.sourceList[sound].isPlaying)
                view.sourceList[sound].Play();
        }

        /// <summary>
        /// Unlike the loop request, this calls Play even on a source that is already playing, which
        /// restarts it.
        /// </summary>
        private void OnPlayAudio(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            int sound = (int)payload.data;

            if (sound < view.sourceList.Length)
                view.sourceList[sound].Play();
        }

        /// <summary>
        /// Stops the source at the given index. An index at or past the end of sourceList is
        /// ignored.
        /// </summary>
        private void OnStopAudio(global::strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            int sound = (int)payload.data;

            if (sound < view.sourceList.Length)
                view.sourceList[sound].Stop();
        }

        /// <summary>
        /// Drops the paused-source record and removes all nine listeners that OnRegister added.
        /// </summary>
        public override void OnRemove()
        {
            playingSounds.Clear();
            playingSounds = null;

            dispatcher.RemoveListener(GameEvent.PlayAudioLoop, OnPlayAudioLoop);
            dispatcher.RemoveListener(GameEvent.PlayAudio, OnPlayAudio);
            dispatcher.RemoveListener(GameEvent.StopAudio, OnStopAudio);
            dispatcher.RemoveListener(GameEvent.Inited, OnInited);
            dispatcher.RemoveListener(GameEvent.Failed, OnFailed);
            dispatcher.RemoveListener(GameEvent.Retry, OnRetry);
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnShowScreen);
            dispatcher.RemoveListener(PopupEvents.ShowPopupRequest, OnShowPopUp);
            dispatcher.RemoveListener(PopupEvents.ClosePopupRequest, OnClosePopUp);
        }
    }
}
