/*
 * Shows one upgrade entry, with a level bar, a price label, a picture and a localized title, and
 * forwards the button click to its mediator as an Upgrade event. The upgrade type is the object's
 * position among its siblings, so the order of the buttons in the hierarchy must match the
 * UpgradeType enum; the picture path and title key are built from that type.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Enum;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	public class UpgradeButtonView : EventView
	{
		public Slider LevelBar;
		public Text PriceLabel;

		public Text Title;
		public Image Picture;
		public Image CoinIcon;

		public GameObject Button;

		private bool _disabled = false;
		private int _level = -1;

		public UpgradeType Type
		{
			get {return (UpgradeType)transform.GetSiblingIndex(); }
		}

		public string Price
		{
			set {PriceLabel.text = value; }
		}

		public int Level
		{
			get { return _level; }
			set 
			{
				// Equal values are skipped so the bar is only written on change; the starting
				// value of -1 makes the first set always apply.
				if(_level == value)
				{
					return;
				}
				_level = value;
				LevelBar.value = _level;
			}
		}

		public bool Disabled
		{
			get {return _disabled; }
			set
			{
				_disabled = value;
				Button.GetComponent<Image>().color = value ? Color.grey : Color.white;
				CoinIcon.gameObject.SetActive(!value);
				if(value)
				{
					PriceLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Full");
				}
			}
		}

		protected override void Start()
		{
			base.Start();

			Picture.sprite = Resources.Load<Sprite>("GUI/Sprites/upgradeType" + Type);
			Title.gameObject.GetComponent<Translate>().SetKey("Upgrade" + Type + "Title");
		}

		public void OnUpgradeClick()
		{
			dispatcher.Dispatch(UpgradeButtonEvent.Upgrade);
		}
	}
}
