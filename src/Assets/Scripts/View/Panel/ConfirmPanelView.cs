/*
 * The plain confirm dialog (GameElement.ConfirmPanel, opened for the quit question and the basic
 * alerts): it shows a title, a description, both button texts and an icon, and dispatches
 * ConfirmPanelEvent.Confirm or Cancel on click.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class ConfirmPanelView : EventView, IConfirmPanelView
    {
        public Text TitleLabel;
        public Text DescriptionLabel;
        public Text ConfirmButtonText;
        public Text CancelButtonText;
        public Image Icon;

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

        public string CancelButtonLabel
        {
            set { CancelButtonText.text = value; }
        }

        public string IconName
        {
            set
            {
                // The icon sprite is loaded by name from GUI/Sprites, as the alert panel does.
                Icon.sprite = (Sprite)Resources.Load("GUI/Sprites/" + value, typeof(Sprite));
                Icon.SetNativeSize();
            }
        }
    }
}
