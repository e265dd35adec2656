/*
 * Holds a default tween duration of half a second and defines no behaviour.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Scripts.Event;
using Assets.Scripts.Entity;

namespace Assets.Scripts.View.Garage
{
	public class CameraTargetSwapperView : EventView
	{
		private float defaultTweenDuration = 0.5f;
	}
}
