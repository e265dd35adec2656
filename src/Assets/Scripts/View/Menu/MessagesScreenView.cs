/*
 * Builds a vertical message list by cloning a template under a scroll content rect and stacking
 * each clone below the previous one. It grows the content height to fit the stack. Close requests,
 * from the cancel button or the Escape key, go out as MessagesScreenEvent.Close for the mediator
 * to handle.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Service.Share;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    public class MessagesScreenView : EventView
    {
        public RectTransform Content;
        public GameObject ListItemTemplate;

        public void Add(MessageVo messageVo)
        {

            var listItem = Instantiate(ListItemTemplate);
            var listItemRect = listItem.GetComponent<RectTransform>();
            var listItemHeight = listItemRect.rect.height;
            var padding = 20;

            listItem.transform.SetParent(Content);
            // Uses the child count after parenting, so the first item sits at 0. With a 100-unit
            // item and 20 padding, the third item lands at -240.
            listItem.transform.localPosition = new Vector3(0, -(listItemHeight + padding) * (Content.childCount - 1), 0);

            // Zeroing the left offset and setting the right offset to 1 stretches the item across
            // the content width.
            listItemRect.offsetMin= new Vector2(0,listItemRect.offsetMin.y);
            listItemRect.offsetMax = new Vector2(1, listItemRect.offsetMax.y);
            var item = listItem.GetComponent<MessageListItem>();
            item.Title = messageVo.Title;
            item.Content = messageVo.Content;
            item.Status = messageVo.Status;

            // Height is n items plus n-1 gaps; three 100-unit items give 340.
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, listItemHeight * Content.childCount + padding * (Content.childCount - 1));
        }

        public void Clear()
        {
            // The count is captured first, and child 0 is removed each time, because
            // DestroyImmediate shifts the remaining children down at once.
            var childCount = Content.childCount;
            for (var i = 0; i < childCount; i++)
            {
                DestroyImmediate(Content.GetChild(0).gameObject);
            }
        }

        public void OnCancelClick()
        {
            dispatcher.Dispatch(MessagesScreenEvent.Close);
        }


        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(MessagesScreenEvent.Close);
            }
        }
    }
}
