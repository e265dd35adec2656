/*
 * The plain confirm dialog (GameElement.ConfirmPanel, opened for the quit question and the basic
 * alerts): the purchase dialog's title, description and buttons, plus the cancel button's text and
 * an icon, which this dialog shows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
    public class ConfirmPanelView : PurchasePanelView, IConfirmPanelView
    {
        public Text CancelButtonText;
        public Image Icon;

        string IConfirmPanelView.CancelButtonLabel
        {
            set { CancelButtonText.text = value; }
        }

        string IConfirmPanelView.IconName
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
