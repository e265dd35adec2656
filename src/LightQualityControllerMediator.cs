/*
 * Connects LightQualityController to the event dispatcher. While registered, it listens for
 * QualitySelectorEvent.Update and reapplies the view's lighting quality. It removes the listener
 * in OnRemove, so a removed view gets no further calls.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using Assets.Scripts.View.Base;
using UnityEngine;

public class LightQualityControllerMediator : EventMediator<LightQualityController>
{
	#region implemented abstract members of Mediator

	public override void OnRegister ()
	{
		dispatcher.AddListener (QualitySelectorEvent.Update, OnQualityUpdate);  
	}

	public override void OnRemove ()
	{
		dispatcher.RemoveListener (QualitySelectorEvent.Update, OnQualityUpdate);
	}

    #endregion

    void OnQualityUpdate(IEvent payload)
    {
        view.SetLightingQuality();
    }
}
