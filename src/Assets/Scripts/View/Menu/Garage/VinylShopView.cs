/*
 * Builds the vinyl shop in two modes: a category list made from every VehicleVinylCategories
 * value, and a grid of the vinyls in VinylList. Picking a category switches to the grid and
 * dispatches OnCategorySelect. Picking a vinyl dispatches PreviewVinyl and keeps that vinyl as the
 * selection that OnBuyClick sends as Buy. Rows are instantiated each time a mode is filled, and
 * RemoveItems clears both containers; the mediator calls it on removal, so the next register
 * starts from empty lists.
 */
using System.Collections.Generic;
using Assets.Scripts.View.Car;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage
{
	public class VinylShopView : EventView
	{
		private enum ViewModes
		{
			CategoryView,
			VinylItemsView
		}

		public GameObject VinylItem;
		public GameObject VinylCategoryItem;
		public AutoAlignGridLayoutGroup GridView;
		public VerticalLayoutGroup CatergoryListView;
		public GameObject CategoryContainer;
		public GameObject VinylContainer;

		public List<VehicleVinyl> VinylList;

		private VehicleVinylCategories selectedCategory;
		private VehicleVinylItem selectedVinylData;

		[UsedImplicitly]
		protected override void Start()
		{
			base.Start();

		}

		public void OnMediatorRegister()
		{
			// Each register starts at the Hood category with the category list shown.
			selectedCategory = VehicleVinylCategories.Hood;

			SetView(ViewModes.CategoryView);
		}

		private void SetView(ViewModes viewmode)
		{
			CategoryContainer.SetActive(viewmode == ViewModes.CategoryView);
			VinylContainer.SetActive(viewmode == ViewModes.VinylItemsView);

			switch (viewmode)
			{
				case ViewModes.CategoryView:
					FillVinylCategories();
					break;
				case ViewModes.VinylItemsView:
					FillVinylList(selectedCategory);
					break;
				default:
					break;
			}
		}

		private void FillVinylCategories()
		{
			
			foreach (VehicleVinylCategories _category in System.Enum.GetValues(typeof(VehicleVinylCategories)))
			{
				GameObject vinylItem = Instantiate(VinylCategoryItem);
				vinylItem.transform.localScale = Vector3.one;
				vinylItem.transform.parent = CatergoryListView.transform;
				vinylItem.transform.localScale = Vector3.one;
				vinylItem.transform.Find("Text").GetComponent<Text>().text = _category.ToString();
				// foreach gives each pass its own loop variable, so each row's lambda captures its
				// own category.
				vinylItem.GetComponent<Button>().onClick.AddListener(() => 
				{
					selectedCategory = _category;
					SetView(ViewModes.VinylItemsView);
					dispatcher.Dispatch(VinylShopEvent.OnCategorySelect, _category);
				});

			}
		}

		private void FillVinylList(VehicleVinylCategories category)
		{
			foreach (VehicleVinyl decal in VinylList)
			{
				GameObject vinylItem = Instantiate(VinylItem, GridView.transform);
				GridView.AddItem(vinylItem);
				vinylItem.transform.localScale = Vector3.one;
				VehicleVinylButton button = vinylItem.GetComponent<VehicleVinylButton>();
				button.VinylSprite.GetComponent<Image>().sprite = decal.decalImage;
				button.id = decal.id;
				button.VinylSprite.GetComponent<Image>().preserveAspect = true;
				// The click builds the item from the button's stored sprite and id, tags it with
				// the category chosen at click time, and keeps it, so a later buy sends the last
				// previewed vinyl.
				vinylItem.GetComponent<Button>().onClick.AddListener(() => 
				 {
					 VehicleVinylItem vinyl = new VehicleVinylItem();
					 vinyl.sprite = vinylItem.GetComponent<VehicleVinylButton>().VinylSprite.GetComponent<Image>().sprite;
					 vinyl.category = selectedCategory;
					 vinyl.Id = vinylItem.GetComponent<VehicleVinylButton>().id;
					 dispatcher.Dispatch(VinylShopEvent.PreviewVinyl, vinyl);
					 selectedVinylData = vinyl;
				 });
			}
		}

		public void OnBuyClick()
		{
			// Buy is only dispatched after a vinyl has been previewed.
			if (selectedVinylData != null)
			{
				dispatcher.Dispatch(VinylShopEvent.Buy, selectedVinylData);
			}
		}

		public void RemoveItems()
		{
			GridView.RemoveItems();
			CatergoryListView.transform.ClearChilds();
		}
	}
}
