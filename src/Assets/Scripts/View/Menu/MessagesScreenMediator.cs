/*
 * Fills MessagesScreenView with every message in the model on register. When the view asks to
 * close, it returns to the previous screen, plays the click sound and destroys its own GameObject.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model.Message;
using Assets.Scripts.Service.Achievements;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

using UnityEngine;

namespace Assets.Scripts.View.Menu
{
    public class MessagesScreenMediator : EventMediator
    {

        [Inject]
        public MessagesScreenView view { get; set; }

        [Inject]
        public IMessageModel messageModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(MessagesScreenEvent.Close, OnClose);

            // Items are added in the model's list order, which fixes their top-to-bottom order.
            foreach (var messageVo in messageModel.List)
            {
                view.Add(messageVo);
            }
        }

        private void OnClose(IEvent payload)
        {
            // Both the close button and Escape arrive here, through the view's Close event.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(MessagesScreenEvent.Close, OnClose);

        }
    }
}
