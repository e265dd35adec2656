/*
 * Confirm dialog whose clicks dispatch ConfirmPanelEvent.Confirm or Cancel. Of the
 * IConfirmPanelView setters, only ConfirmButtonLabel reaches the screen. The rest accept and
 * discard their value, so code that sets every field through the interface still works without
 * extra labels.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class FillTankPanelView : EventView, IConfirmPanelView
    {
        public Text ConfirmLabel;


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
            set { }
        }

        public string Description
        {
            set { }
        }

        public string ConfirmButtonLabel
        {
            set { ConfirmLabel.text = value; }
        }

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
