/*
 * Drives the garage menu screen: it shows the player's currencies, message count, name and level,
 * switches between shop tabs, and turns button clicks and the Escape key into GarageScreenEvent
 * dispatches for a mediator to handle. Tabs are paired by index: child i of Buttons holds the
 * marker for child i of Content, and that index is cast to ShopType. Start hides every tab, opens
 * SelectedShop, and defers map parsing to the end of the first frame. Switching shops is refused
 * with an Invalid event until HasSelectedCar has been set true.
 */
using System.Collections;
using Assets.Scripts.Core.UI.Layout;
using Assets.Scripts.Event;
using Assets.Scripts.NewMap;
using DG.Tweening;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu
{
    public class GarageScreenView : EventView
    {
        public ShopType SelectedShop;
        public Text SoftCurrencyLabel;
        public Text HardCurrencyLabel;
        public Text MessageCountLabel;
        public Text UsernameLabel;
        public Text LevelLabel;
        public Transform Content;
        public Transform Buttons;
        /// <summary>
        /// Half-transparent white that dims the Next label and the button icons while no car is
        /// selected.
        /// </summary>
        public Color DisabledColor = new Color(1f, 1f, 1f, 0.5f);
        private bool _hasSelectedCar;
        public Text NextButtonLabel;
        public Image[] ButtonIconList;
        /// <summary>
        /// Setting this recolours NextButtonLabel and every image in ButtonIconList, white when
        /// true and DisabledColor when false. The backing field also gates OnChangeShopClick.
        /// </summary>
        public bool HasSelectedCar
        {
            get { return _hasSelectedCar; }
            set
            {
                _hasSelectedCar = value;
                if (_hasSelectedCar)
                {
                    NextButtonLabel.color = Color.white;
                    foreach (Image image in ButtonIconList)
                    {
                        image.color = Color.white;
                    }
                }
                else
                {
                    NextButtonLabel.color = DisabledColor;
                    foreach (Image image in ButtonIconList)
                    {
                        image.color = DisabledColor;
                    }
                }
            }
        }

        public int SoftCurrency
        {
            set
            {
                SoftCurrencyLabel.text = value.ToString();
                // The label's parent must carry a VerticalResizeByChildren component, because
                // GetComponent yields null when it is missing. Resize is called after the text
                // changes so the container is recalculated for the new text.
                VerticalResizeByChildren parent = SoftCurrencyLabel.transform.parent.GetComponent<VerticalResizeByChildren>();
                parent.Resize();
            }
        }

        public int HardCurrency
        {
            set
            {
                HardCurrencyLabel.text = value.ToString();
                VerticalResizeByChildren parent = HardCurrencyLabel.transform.parent.GetComponent<VerticalResizeByChildren>();
                parent.Resize();
            }
        }

        public int MessageCount
        {
            set
            {
                MessageCountLabel.text = value.ToString();
                // The badge, which is the label's parent, is shown only for counts above zero, so
                // a count of 0 hides it.
                MessageCountLabel.transform.parent.gameObject.SetActive(value > 0);
            }
        }

        public string Username
        {
            set { UsernameLabel.text = value; }
        }

        public int Level
        {
            set { LevelLabel.text = value.ToString(); }
        }

        protected override void Start()
        {
            base.Start();

            // Hides every tab first so that only SelectedShop ends up visible. Each hide also
            // dispatches ScreenEvent.CloseTab for that index.
            for (int i = 0; i < Content.childCount; i++)
            {
                ToggleTab(i, false);
            }

            // SelectedShop, as set on the component, picks the opening tab. Its integer value must
            // be a valid child index in both Buttons and Content.
            ToggleTab((int)SelectedShop, true);
            StartCoroutine(PrepareLevelMap());
        }

        private IEnumerator PrepareLevelMap()
        {
            // Waits until the end of the first frame before parsing the level map, so Start
            // returns without doing that work.
            yield return new WaitForEndOfFrame();
            MapManager.ParseLevelMap();
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Settings);
        }

        public void OnAddSoftCurrencyClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.AddSoftCurrency);
        }

        public void OnAddHardCurrencyClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.AddHardCurrency);
        }

        public void OnMessagesClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Messages);
        }

        public void OnNextClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Next);
        }

        public void OnOtherGamesClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.OtherGames);
        }

        public void OnProfileClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Profile);
        }

        public void OnChangeShopClick(int type)
        {
            // Without a selected car the switch is refused and only GarageScreenEvent.Invalid is
            // dispatched.
            if (!_hasSelectedCar)
            {
                dispatcher.Dispatch(GarageScreenEvent.Invalid);
                return;
            }
            // The outgoing tab is hidden with no tween, since the animation flag defaults to false
            // in this call.
            ToggleTab((int)SelectedShop, false);
            SelectedShop = (ShopType)type;
            // Only the Paint and Vinyl tabs grow in from zero scale; the other tabs appear at full
            // size.
            bool animation = SelectedShop == ShopType.Paint || SelectedShop == ShopType.Vinyl;
            ToggleTab(type, true, animation);
        }

        /// <summary>
        /// Shows or hides the tab at index in both containers: child 0 of the button is its active
        /// marker, and the content child is the page. Showing dispatches OpenTab and either snaps
        /// the scale to one or tweens it from zero to one over 0.2 s. Hiding dispatches CloseTab.
        /// </summary>
        private void ToggleTab(int index, bool show, bool animation = false)
        {
            Buttons.GetChild(index).GetChild(0).gameObject.SetActive(show);
            Content.GetChild(index).gameObject.SetActive(show);

            if (show)
            {
                dispatcher.Dispatch(ScreenEvent.OpenTab, (ShopType)index);
                if (animation)
                {
                    Content.GetChild(index).gameObject.transform.localScale = Vector3.zero;
                    Content.GetChild(index).gameObject.transform.DOScale(Vector3.one, 0.2f);
                }
                else
                {
                    // Sets the scale to one explicitly, in case an earlier tween left it below
                    // full size.
                    Content.GetChild(index).gameObject.transform.localScale = Vector3.one;
                }
            }
            else
            {
                dispatcher.Dispatch(ScreenEvent.CloseTab, (ShopType)index);
                if (animation)
                {
                    Content.GetChild(index).gameObject.transform.DOScale(Vector3.zero, 0.2f);
                }
            }
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape, which Unity also reports for the Android back button, dispatches Quit.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(GarageScreenEvent.Quit);
            }
        }
    }
}
