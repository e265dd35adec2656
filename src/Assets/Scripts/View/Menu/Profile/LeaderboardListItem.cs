/*
 * Fills one leaderboard row with a name, points and a country flag loaded from Resources. The rank
 * shown comes from the row's position among its siblings.
 */
using Assets.Scripts.Service.Leaderboard;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Profile
{
    public class LeaderboardListItem : EventView
    {
        public Text IndexLabel;
        public Text UsernameLabel;
        public Text PointLabel;
        public Image FlagIcon;

        public string Username
        {
            set
            {
                UsernameLabel.text = value;
                // The rank is sibling index + 1, so the row must already be parented in its final
                // place when Username is set.
                IndexLabel.text = (transform.GetSiblingIndex() + 1).ToString();
            }
        }

        public string Country
        {
            // The path uses the lower-cased country; for example "US" loads "GUI/Sprites/usIcon".
            set { FlagIcon.sprite = Resources.Load<Sprite>("GUI/Sprites/" + value.ToLower() + "Icon"); }
        }

        public int Point
        {
            set { PointLabel.text = value.ToString(); }
        }
    }
}
