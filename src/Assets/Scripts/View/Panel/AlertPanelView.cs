/*
 * Display and input for the alert popup: setters write text and load the icon. The button and
 * Escape both dispatch the same Click event, so Escape confirms.
 */
namespace Assets.Scripts.View.Panel
{
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class AlertPanelView : EventView
    {
        public Text TitleLabel;

        public Text DescriptionLabel;

        public Text ButtonText;

        public Image Icon;

        public Button ConfirmButton;

        public GameObject LoadingIndicator;

        public void OnButtonClick()
        {
            dispatcher.Dispatch(AlertPanelEvent.Click);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                dispatcher.Dispatch(AlertPanelEvent.Click);
        }

        public string Title { set { TitleLabel.text = value; } }

        public string Description { set { DescriptionLabel.text = value; } }

        public string ButtonLabel { set { ButtonText.text = value; } }

        public string IconName
        {
            set
            {
                // Loads a Sprite by name from a Resources folder under GUI/Sprites, then sizes the
                // image to it; if no sprite matches the name, the sprite is set to null.
                Icon.sprite = (Sprite)Resources.Load("GUI/Sprites/" + value, typeof(Sprite));
                Icon.SetNativeSize();
            }
        }
    }
}
