/*
 * Registers no listeners. OnRegister and OnRemove only check whether the object is active, and
 * OnEnable and OnDisable forward to them.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Garage
{
	public class RimShopMediator : EventMediator
	{
		[Inject]
		public RimShopView view { get; set; }

		public override void OnRegister()
		{
			if (!gameObject.activeSelf)
				return;
		}

		[UsedImplicitly]
		private void OnEnable()
		{
			OnRegister();
		}

		[UsedImplicitly]
		private void OnDisable()
		{
			OnRemove();
		}

		public override void OnRemove()
		{
			if (!gameObject.activeSelf)
				return;
		}
	}
}
