/*
 * Relays the back button click to its mediator as a Back event.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	public class UpgradeShopView : EventView
	{
		public void OnBackClick()
		{
			dispatcher.Dispatch(UpgradeShopEvent.Back);
		}
	}
}
