/*
 * Holds the car shop's UI references and turns each button click into a CarShopEvent on its own
 * dispatcher, which CarShopMediator listens to. The write-only Price and GiftTime properties
 * format values into labels and toggle the price tag and the gift animation.
 */
using System;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage
{
	public class CarShopView : EventView
	{
		public Text PriceLabel;

		public Text RewardAmountLabel;

		public Slider EngineSlider;

		public Slider BrakesSlider;

		public Slider TiresSlider;

		public Slider FuelTankSlider;

		public GameObject GiftButton;

		public GameObject PhotoButton;

		public GameObject WatchButton;

		public GameObject RateUsButton;

		public int Price
		{
			set
			{
				// Zero means an owned car. It hides the label's parent object, the whole price
				// tag, instead of showing "0".
				if (value != 0)
				{
					PriceLabel.text = value.ToString();
					PriceLabel.transform.parent.gameObject.SetActive(true);
				}
				else
				{
					PriceLabel.transform.parent.gameObject.SetActive(false);
				}
			}
		}

		public int GiftTime
		{
			set
			{
				// Zero means the reward is ready. The label switches to localized text, and
				// PlayGiftAnim starts one second later through Invoke by method name.
				if (value == 0)
				{
					// The gift button's children are found by index: child 1 holds the text and
					// child 0 the animation, so reordering them breaks this code.
					var text = GiftButton.transform.GetChild(1).GetComponent<Text>();
					text.text = LanguageManager.Instance.GetTextValue("GiftButton");
					Invoke("PlayGiftAnim", 1);
				}
				else
				{
					if (value > 86400)
					{
						// The value is capped at 86400 seconds, one day, so the label never shows
						// more than a day.
						value = 86400;
					}

					var text = GiftButton.transform.GetChild(1).GetComponent<Text>();
					// One second is subtracted before formatting. For example, 3661 is shown as
					// "01:01:00".
					text.text = TimeSpan.FromSeconds(value - 1).ToString();
					GiftButton.transform.GetChild(0).GetComponent<Animation>().Stop();
				}
			}
		}

		[UsedImplicitly]
		private void PlayGiftAnim()
		{
			GiftButton.transform.GetChild(0).GetComponent<Animation>().Play();
		}

		public void OnFuelClick()
		{
			dispatcher.Dispatch(CarShopEvent.Fuel);
		}

		public void OnBuyClick()
		{
			dispatcher.Dispatch(CarShopEvent.Buy);
		}

		public void OnCarSelectClick(int value)
		{
			// A value of 1 selects the next car, and any other value selects the previous one.
			dispatcher.Dispatch(value == 1 ? CarShopEvent.Next : CarShopEvent.Previous);
		}

		public void OnEarnCoinClick()
		{
			dispatcher.Dispatch(CarShopEvent.EarnCoin);
		}

		public void OnGiftClick()
		{
			dispatcher.Dispatch(CarShopEvent.Gift);
		}

		public void OnPhotoClick()
		{
			dispatcher.Dispatch(CarShopEvent.Photo);
		}

		public void OnRateUsClick()
		{
			dispatcher.Dispatch(CarShopEvent.RateUs);
		}
	}
}
