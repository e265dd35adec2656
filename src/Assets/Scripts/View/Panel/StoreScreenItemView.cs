/*
 * Shows one store product's title and price string and keeps the product. A button click then
 * dispatches that product as the ClickItem payload for the mediator.
 */
using Assets.Scripts.Service.Purchase;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Panel
{
    public class StoreScreenItemView : EventView
    {
        public Text headerText;
        public Image itemIcon;
        public Text buttonText;
        public Image buttonIcon;

        private ProductVo _item;

        public void Initialize(ProductVo item)
        {
            headerText.text = item.title;
            buttonText.text = item.priceString;
            _item = item;
        }

        public void OnButtonClick()
        {
            dispatcher.Dispatch(StoreScreenItemEvent.ClickItem,_item);

        }

    }
}
