/*
 * Event view for the rim shop whose only member is an empty per-frame Update.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Garage
{
	public class RimShopView : EventView
	{
		[UsedImplicitly]
		private void Update()
		{
		}
	}
}
