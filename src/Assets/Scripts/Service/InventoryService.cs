/*
 * Buys an item by adding the given count (1 by default) of that item type and id straight into the
 * injected player model's inventory. No payment or currency check is made and no event is
 * dispatched.
 */
using Assets.Scripts.Model;

using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

using UnityEngine;

namespace Assets.Scripts.Service
{
    public class InventoryService
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }


        public void BuyItem(ItemType itemType, string itemId, int count = 1)
        {
            playerModel.Inventory.AddItem(itemType, itemId, count);
        }
    }
}
