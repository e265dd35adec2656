/*
 * Links game events to the music view: Retry fades gameplay music in, and LevelLoadingStarted
 * fades garage music out.
 */
using Assets.Scripts.Event;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class MusicManagerMediator : EventMediator<MusicManagerView>
{
    #region Implementation of IMediator

    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.Retry, OnLevelLoadingCompleted);
        dispatcher.AddListener(GameEvent.LevelLoadingStarted, OnLevelLoadingStarted);
    }
    #endregion
    /// <summary>
    /// Each flag is set before its fade and never cleared in this class, so each fade runs at most
    /// once per mediator even if the event repeats.
    /// </summary>
    private bool fadeProgress;
    private bool fadeInProgress;
    private void OnLevelLoadingCompleted(IEvent payload)
    {
        if (fadeInProgress == false)
        {
            fadeInProgress = true;
          view.FadeInGamePlayMusic();
        }
    }
    private void OnLevelLoadingStarted(IEvent payload)
    {
        if (fadeProgress == false)
        {
            fadeProgress = true;
            view.FadeOutGarageMusic();
        }
    }


}
