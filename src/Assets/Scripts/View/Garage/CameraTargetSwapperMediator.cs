/*
 * Mediator for CameraTargetSwapperView that receives the view by injection but registers no
 * listeners and does no cleanup.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Event;
using UnityEngine;

namespace Assets.Scripts.View.Garage
{
	public class CameraTargetSwapperMediator : EventMediator
	{
		
		[Inject]
		public CameraTargetSwapperView view { get; set; }

		public override void OnRegister()
		{
		}

		public override void OnRemove()
		{
		}
	}
}
