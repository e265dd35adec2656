/*
 * Creates one copy of the item template under the container for each product and initializes it
 * with that product. An empty list adds nothing. The close button and Escape ask to close.
 */
using System.Collections.Generic;
using Assets.Scripts.Service.Purchase;
using Assets.Scripts.View.Panel;
using UnityEngine;
using strange.extensions.mediation.impl;

public class StoreScreenView : EventView
{
    public GameObject templateItem;
    public GameObject itemContainer;

    public void CreateItems( List<ProductVo> list)
    {
        foreach (var item in list)
        {
            var itemGameObject = Instantiate(templateItem, itemContainer.transform);
            // Forces unit scale so each row appears at its designed size, whatever scale the
            // template carries.
            itemGameObject.transform.localScale = Vector3.one;
            itemGameObject.GetComponent<StoreScreenItemView>().Initialize(item);
        }
    }

    public void OnCloseClick()
    {
        dispatcher.Dispatch(StoreScreenEvent.Close);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            dispatcher.Dispatch(StoreScreenEvent.Close);
        }
    }
}
