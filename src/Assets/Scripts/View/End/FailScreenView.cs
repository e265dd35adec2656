/*
 * Holds the fail screen's icon, title and panel for its mediator and turns each button click into
 * a FailScreenEvent on the view's own dispatcher, where FailScreenMediator listens.
 */
using Assets.Scripts.View.Menu;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.End
{
    public class FailScreenView : EventView
    {
        public Image Icon;

        public Text TitleLabel;

        public RectTransform Panel;

        public void OnRetryClick()
        {
            dispatcher.Dispatch(FailScreenEvent.Retry);
        }

        public void OnMenuMenuClick()
        {
            dispatcher.Dispatch(FailScreenEvent.MainMenu);
        }

        public void OnUpgradeClick()
        {
            dispatcher.Dispatch(FailScreenEvent.Upgrade);
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(FailScreenEvent.Settings);
        }
    }
}
