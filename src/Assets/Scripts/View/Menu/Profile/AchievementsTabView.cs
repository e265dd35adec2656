/*
 * Builds the achievements list by cloning a row template under the content rect. Rows are stacked
 * with no gap and their background colours alternate. The content height is grown to fit the rows,
 * and Clear removes them all.
 */
using Assets.Scripts.Controller;
using Assets.Scripts.Service.Achievements;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Profile
{
    public class AchievementsTabView : EventView
    {
        public RectTransform Content;
        public Color ItemColorOdd;
        public Color ItemColorEven;
        public GameObject ListItemTemplate;

        public void Add(AcvievementVo acvievementVo)
        {

            var listItem = Instantiate(ListItemTemplate);
            var listItemRect = listItem.GetComponent<RectTransform>();
            var listItemHeight = listItemRect.rect.height;

            listItem.transform.SetParent(Content);            
            // With the count after parenting, the nth row sits at -height*(n-1).
            listItem.transform.localPosition = new Vector3(0, -listItemHeight * (Content.childCount - 1), 0);
            // The first row gives count 1 and so gets the odd colour; the second gets the even
            // colour.
            listItem.GetComponent<Image>().color = (Content.childCount % 2 == 1?ItemColorOdd:ItemColorEven);

            listItemRect.offsetMin= new Vector2(0,listItemRect.offsetMin.y);
            listItemRect.offsetMax = new Vector2(1, listItemRect.offsetMax.y);

            var item = listItem.GetComponent<AchievementsListItem>();
            item.Level = acvievementVo.Level;
            item.Description = acvievementVo.Description;
            item.SetSteps(acvievementVo.CurrentSteps, acvievementVo.TotalSteps);
            item.Reward = acvievementVo.Reward;
            
            // Rows touch, so the height is simply rows times row height.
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
