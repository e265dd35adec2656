/*
 * Builds the paint shop's grid of color buttons from the current vehicle's VehicleColorController
 * list and reports clicks to PaintShopMediator through its dispatcher. Each button shows its color
 * swatch and either a tick, for owned colors, or a price tag.
 */
using System.Collections.Generic;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Model.Vo;
using strange.extensions.context.api;

namespace Assets.Scripts.View.Menu.Garage
{
	public class PaintShopView : EventView
	{
		public GameObject ColorButtonPrefab;
		public AutoAlignGridLayoutGroup GridView;
		public List<ScriptableObjects.VehicleColor> ColorList;

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		public GameObject BuyButton;
		public Text BuyButtonText;

		public Image BuyButtonImage;

		[UsedImplicitly]
		protected override void Start()
		{
			base.Start();

		}

		public void OnPaintClick()
		{
			dispatcher.Dispatch(PaintShopEvent.Paint);
		}

		public void FillItems(Inventory inventory)
		{
            // The colors come from the vehicle currently loaded in the model, so each car lists
            // its own palette.
            List<ScriptableObjects.VehicleColor> vehicleColors = vehicleModel.Vehicle.GetComponent<VehicleColorController>().Colors;

            foreach (var color in vehicleColors)
			{
				var item = Instantiate(ColorButtonPrefab, GridView.transform);
				GridView.AddItem(item);
				// The scale is forced back to one after parenting, so the grid's transform does
				// not resize the button.
				item.transform.localScale = Vector3.one;
				var colorButton = item.GetComponent<VehicleColorButton>();
				colorButton.Color.GetComponent<Image>().color = color.realColor;
				colorButton.vehicleColor = color;

				if (inventory.HaveItem(Service.ItemType.Paintings, color.id))
				{
					colorButton.PriceTag.gameObject.SetActive(false);
					colorButton.Tick.gameObject.SetActive(true);
				}else
				{
					colorButton.Tick.gameObject.SetActive(false);
					colorButton.PriceTag.gameObject.SetActive(true);
					colorButton.PriceText.text = color.GetPriceString();
				}

				// The click reads the color from the button when clicked. ChangeColor is sent
				// before ClickColor, so the mediator sets the vehicle color before it records the
				// selection.
				item.GetComponent<Button>().onClick.AddListener(() => {
					dispatcher.Dispatch(PaintShopEvent.ChangeColor, item.GetComponent<VehicleColorButton>().vehicleColor);
					dispatcher.Dispatch(PaintShopEvent.ClickColor, item.GetComponent<VehicleColorButton>().vehicleColor);
				});
			}
		}

		public void RemoveItems()
		{
			GridView.RemoveItems();
		}
	}
}
