/*
 * Display surface for the profile tab: setters write values into Unity UI labels, and the two
 * click methods turn button presses into ProfileTabEvent dispatches for the mediator. The connect
 * state is shown by switching the localization key on the button label rather than by writing
 * text.
 */
namespace Assets.Scripts.View.Menu.Profile
{
    using Core.UI;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class ProfileTabView : EventView
    {
        public Text LevelLabel0;

        public Text LevelLabel1;

        public Text UsernameLabel;

        public Text GameServiceButtonLabel;

        public Text FacebookButtonLabel;

        public Text AveragePointLabel;

        public Text TotalGainedCoin;

        public Text TotalGainedDiamond;

        public Image GameServiceIcon;

        public Sprite GameCenterSprite;

        public Sprite GooglePlaySprite;

        protected override void Start()
        {
            base.Start();

            // Start always assigns the Google Play sprite, then resizes the image to that sprite's
            // own pixel size.
            GameServiceIcon.sprite = GooglePlaySprite;
            GameServiceIcon.SetNativeSize();
        }

        /// <summary>
        /// Write-only; both level labels always show the same number.
        /// </summary>
        public int Level
        {
            set
            {
                LevelLabel0.text = value.ToString();
                LevelLabel1.text = value.ToString();
            }
        }

        public string Username
        {
            set
            {
                UsernameLabel.text = value;
            }
        }

        public bool FacebookState
        {
            set
            {
                // True selects the "Disconnect" key and false selects "Connect"; the label needs a
                // Translate component for this to work.
                FacebookButtonLabel.GetComponent<Translate>().SetKey(value ? "Disconnect" : "Connect");
            }
        }

        public bool GameServiceState
        {
            set
            {
                GameServiceButtonLabel.GetComponent<Translate>().SetKey(value ? "Disconnect" : "Connect");
            }
        }

        /// <summary>
        /// Arguments map in order to average point, total gained coin and total gained diamond.
        /// </summary>
        public void SetStats(int avp, int tgc, int tgd)
        {
            AveragePointLabel.text = avp.ToString();
            TotalGainedCoin.text = tgc.ToString();
            TotalGainedDiamond.text = tgd.ToString();
        }

        public void OnFacebookClick(int type)
        {
            dispatcher.Dispatch(ProfileTabEvent.FacebookConnect);
        }

        public void OnGameServiceClick(int type)
        {
            dispatcher.Dispatch(ProfileTabEvent.GameServiceConnect);
        }
    }
}
