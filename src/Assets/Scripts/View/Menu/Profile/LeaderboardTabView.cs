/*
 * Builds the leaderboard list by cloning a row template under the content rect. Rows are stacked
 * with no gap, their colours alternate, and the content height is grown to fit. Type tells the
 * mediator which board to load.
 */
using Assets.Scripts.Controller;
using Assets.Scripts.Service.Leaderboard;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Profile
{
    public class LeaderboardTabView : EventView
    {
        public RectTransform Content;
        public Color ItemColorOdd;
        public Color ItemColorEven;
        public GameObject ListItemTemplate;
        public LeaderboardType Type;

        public void Add(LeaderboardVo leaderboardVo)
        {

            var listItem = Instantiate(ListItemTemplate);
            var listItemRect = listItem.GetComponent<RectTransform>();
            var listItemHeight = listItemRect.rect.height;

            listItem.transform.SetParent(Content);
            // Uses the count after parenting, so the nth row sits at -height*(n-1).
            listItem.transform.localPosition = new Vector3(0, -listItemHeight * (Content.childCount - 1), 0);
            // The first row gets the odd colour, and colours alternate from there.
            listItem.GetComponent<Image>().color = (Content.childCount % 2 == 1 ? ItemColorOdd : ItemColorEven);

            listItemRect.offsetMin = new Vector2(0, listItemRect.offsetMin.y);
            listItemRect.offsetMax = new Vector2(1, listItemRect.offsetMax.y);

            var item = listItem.GetComponent<LeaderboardListItem>();
            item.Point = leaderboardVo.Point;
            // Set after SetParent, because the Username setter derives the rank from the row's
            // sibling index.
            item.Username = leaderboardVo.Username;
            item.Country = leaderboardVo.Country;

            Content.sizeDelta = new Vector2(Content.sizeDelta.x, listItemHeight * Content.childCount);
        }

        public void Clear()
        {
            var childCount = Content.childCount;
            for (var i = 0; i < childCount; i++)
            {
                // The count is captured first because each DestroyImmediate shifts the remaining
                // children down.
                DestroyImmediate(Content.GetChild(0).gameObject);
            }
        }
    }
}
