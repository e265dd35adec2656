/*
 * Holds the content and callbacks for the game's popup panels. Each Show method stores texts,
 * icon, PanelName and the OnConfirm and OnCancel callbacks here. It then dispatches
 * ScreenEvent.OpenPanel with the panel's GameElement, so whatever handles that event can read them
 * from this model. Overloads fall through to the fullest version and fill any callback not given
 * with the no-op DoNothing.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class ScreenModel : IScreenModel
    {
        public ScreenModel()
        {
        }

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public GameElement Current { get; set; }
        public GameElement Previous { get; set; }
        public bool ShowSuccessAd { get; set; }
        public bool RateUsAdviced { get; set; }

        public PanelCallback OnConfirm { get; set; }

        public PanelCallback OnCancel { get; set; }

        public PanelName PanelName { set; get; }

        public bool FirstLevel { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ButtonLabel { get; set; }
        public string ButtonIcon { get; set; }

        public bool HUDCounter { get; set; }

        public string Icon { get; set; }
        public bool LoadLevel { get; set; }
        public string CancelButtonLabel { get; set; }
        public Sprite Sprite { get; set; }
        public Canvas Canvas { get; set; }

        /// <summary>
        /// Uses "infoIcon" as the default icon and no-op callbacks.
        /// </summary>
        public void ShowBasicAlert(string titleKey, string descriptionKey)
        {
            ShowBasicAlert(titleKey, descriptionKey, "infoIcon");
        }

        /// <summary>
        /// Title and description are looked up as localization keys. The buttons always show the
        /// ConfirmButton and ThanksButton texts, and cancelling does nothing.
        /// </summary>
        public void ShowBasicAlert(string titleKey, string descriptionKey, string icon, PanelCallback onConfirmCallback)
        {
            OnConfirm = onConfirmCallback;
            OnCancel = DoNothing;

            Icon = icon;
            Title =  SmartLocalization.LanguageManager.Instance.GetTextValue( titleKey);
            Description = SmartLocalization.LanguageManager.Instance.GetTextValue(descriptionKey);
            ButtonLabel = SmartLocalization.LanguageManager.Instance.GetTextValue("ConfirmButton");
            CancelButtonLabel = SmartLocalization.LanguageManager.Instance.GetTextValue("ThanksButton");

            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
        }

        public void ShowBasicAlert(string titleKey, string descriptionKey, string icon)
        {
            ShowBasicAlert(titleKey, descriptionKey, icon, DoNothing);
        }

        public void ShowEarnCoinPanel()
        {
            ShowEarnCoinPanel(DoNothing);
        }

        public void ShowEarnCoinPanel(PanelCallback onConfirmCallback)
        {
            ShowEarnCoinPanel(onConfirmCallback, DoNothing);
        }

        /// <summary>
        /// Sets only the panel name and callbacks, so Title, Description and labels keep whatever
        /// an earlier panel stored.
        /// </summary>
        public void ShowEarnCoinPanel(PanelCallback onConfirmCallback, PanelCallback onCancelCallback)
        {
            PanelName = PanelName.WatchVideo;
            OnConfirm = onConfirmCallback;
            OnCancel = onCancelCallback;
            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.WatchAdPanel);
        }

        /// <summary>
        /// Resets both callbacks to the no-op, so later confirm or cancel calls do nothing.
        /// </summary>
        public void ClearCallbacks()
        {
            OnConfirm = DoNothing;
            OnCancel = DoNothing;
        }

        /// <summary>
        /// Confirming dispatches BuyFuel with afterPurchaseEvent as its payload.
        /// </summary>
        public void ShowBuyFuelPanel(int fuelPrice, GameEvent afterPurchaseEvent)
        {
            ShowBuyFuelPanel(fuelPrice, () =>
            {
                dispatcher.Dispatch(GameEvent.BuyFuel, afterPurchaseEvent);
            });
        }

        /// <summary>
        /// Cancelling always dispatches LoadGarage; the price becomes the button label, e.g. 150
        /// shows as "150".
        /// </summary>
        public void ShowBuyFuelPanel(int fuelPrice, PanelCallback onConfirmCallback)
        {
            OnConfirm = onConfirmCallback;
            OnCancel = () =>
            {
                dispatcher.Dispatch(GameEvent.LoadGarage);
            };

            PanelName = PanelName.BuyFuel;
            ButtonLabel = fuelPrice.ToString();

            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.FillTankPanel);
        }

        private static void DoNothing()
        {
        }
    }
}
