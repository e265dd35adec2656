/*
 * Turns a coin view's local Picked event into two global events: a pickup sound request and a
 * coin-collected VFX event. Listeners are added to the view's own dispatcher, while outgoing
 * events go through the mediator's shared dispatcher.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class CoinMediator : EventMediator
    {
        [Inject] public EventView view { get; set; }
        [Inject] public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(CoinViewEvent.Picked, OnPicked);
            view.dispatcher.AddListener(CoinViewEvent.End, OnEnd);
        }

        /// <summary>
        /// The End event is subscribed, but its handler takes no action.
        /// </summary>
        private void OnEnd(IEvent payload)
        {
        }

        private void OnPicked(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.PickCoin);
            dispatcher.Dispatch(CollectibleVfxEvents.CoinCollected);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(CoinViewEvent.Picked, OnPicked);
            view.dispatcher.RemoveListener(CoinViewEvent.End, OnEnd);
        }
    }
}
