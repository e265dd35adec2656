/*
 * Turns the view's explosion result into a GameEvent.Failed with FailType.Exploded on the context,
 * and removes the view listener when the mediator is removed.
 */
using Assets.Scripts.Enum;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Event;

public class VehicleExplosionMediator : EventMediator<VehicleExplosionView>
{
	public override void OnRegister()
	{
		view.dispatcher.AddListener(VehicleExplosionView.ResultEvent, OnExplode);
	}

	private void OnExplode(IEvent payload)
	{
		dispatcher.Dispatch(GameEvent.Failed, FailType.Exploded);		
	}
	
	public override void OnRemove()
	{
		view.dispatcher.RemoveListener(VehicleExplosionView.ResultEvent, OnExplode);
	}
}
