/*
 * Confirm dialog that shows a title, a description and the confirm-button text, and dispatches
 * ConfirmPanelEvent.Confirm or Cancel on click.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class PurchasePanelView : EventView, IConfirmPanelView
    {
        public Text TitleLabel;
        public Text DescriptionLabel;
        public Text ConfirmButtonText;


        public void OnConfirmClick()
        {
            dispatcher.Dispatch(ConfirmPanelEvent.Confirm);
        }

        public void OnCancelClick()
        {
            dispatcher.Dispatch(ConfirmPanelEvent.Cancel);
        }

        public string Title
        {
            set { TitleLabel.text = value; }
        }

        public string Description
        {
            set { DescriptionLabel.text = value; }
        }

        public string ConfirmButtonLabel
        {
            set { ConfirmButtonText.text = value; }
        }

        /// <summary>
        /// CancelButtonLabel and IconName exist only to satisfy IConfirmPanelView. Values set
        /// through them are discarded, so the cancel button keeps its prefab text.
        /// </summary>
        public string CancelButtonLabel
        {
            set { }
        }

        public string IconName
        {
            set { }
        }
    }
}
