/*
 * On registration, dispatches the exhaust play request and then the stop request to the context.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Event;

public class VehicleDriftManipulatorMediator : EventMediator<VehicleDriftManipulatorView>
{
	public override void OnRegister ()
	{
		DispatchToContext (CarExhaustEvents.RequestPlayExhaustAnim);
		DispatchToContext (CarExhaustEvents.RequestStopExhaustAnim);
	}
}
