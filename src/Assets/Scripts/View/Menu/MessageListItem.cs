/*
 * Pushes one message's title, body and read state into its UI widgets. It has write-only
 * properties, and the "new" icon shows only for unread messages.
 */
using Assets.Scripts.Model.Message;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu
{
    public class MessageListItem : EventView
    {
        public Text TitleLabel;
        public Text ContentLabel;
        public Image NewIcon;

        public string Title
        {
            set { TitleLabel.text = value; }
        }

        public string Content
        {
            set { ContentLabel.text = value; }
        }

        public MessageState Status
        {
            set { NewIcon.gameObject.SetActive(value==MessageState.Unread);}
        }
    }
}
