/*
 * Contract for shared screen and panel state: the current and previous GameElement, the text and
 * image fields a panel reads (title, description, button labels, icons, Sprite), a Canvas, and
 * PanelCallback delegates for confirm and cancel. The ShowBasicAlert, ShowEarnCoinPanel and
 * ShowBuyFuelPanel overloads take text keys, an icon, a fuel price, and callbacks or a GameEvent.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;
using Assets.Scripts.Event;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Void callback type with no parameters, used for OnConfirm, OnCancel and the panel overloads
    /// below.
    /// </summary>
    public delegate void PanelCallback();

    public interface IScreenModel
    {
        GameElement Current { get; set; }
        GameElement Previous { get; set; }
        bool ShowSuccessAd { get; set; }
        bool RateUsAdviced { get; set; }

        PanelCallback OnConfirm { get; set; }
        PanelCallback OnCancel { get; set; }
        PanelName PanelName { get; set; }
        bool FirstLevel { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string ButtonLabel { get; set; }
        string ButtonIcon { get; set; }
        string Icon { get; set; }
        bool LoadLevel { get; set; }
        bool HUDCounter { get; set; }
        string CancelButtonLabel { get; set; }

        Sprite Sprite { get; set; }
        Canvas Canvas { get; set; }

        void ShowBasicAlert(string titleKey, string descriptionKey);

        void ShowBasicAlert(string titleKey, string descriptionKey, string icon);

        void ShowBasicAlert(string titleKey, string descriptionKey, string icon,
            PanelCallback onConfirmCallback);
        
        void ShowEarnCoinPanel();

        void ShowEarnCoinPanel(PanelCallback onConfirmCallback);

        void ShowEarnCoinPanel(PanelCallback onConfirmCallback, PanelCallback onCancelCallback);

        void ClearCallbacks();

        void ShowBuyFuelPanel(int fuelPrice, PanelCallback onConfirmCallback);

        /// <summary>
        /// Unlike the overload above, this one takes a GameEvent in place of a PanelCallback.
        /// </summary>
        void ShowBuyFuelPanel(int fuelPrice, GameEvent afterPurchaseEvent);
    }
}
